/*
 * Starts the Layout and Design apps through a Phone host and drives them with text commands such
 * as "tap N", "back" and "slide N value", then checks the rendered screen text, the listed items
 * and the app state. Before each tap, Number from PhoneSteps looks up an item's number by its
 * label on the current screen, so every command depends on where the previous one left the app.
 * Each test disposes its own phone through using, and tests in the "Phone" collection do not run
 * in parallel.
 */
using System.Linq;
using Lorlatra.Design.Theme;
using PhoneHost;
using Xamarin.Forms;
using Xunit;
using static Lorlatra.Tests.PhoneSteps;

namespace Lorlatra.Tests
{
    /// <summary>
    /// The Layout and Design apps as the phone stand-in starts them.
    /// </summary>
    [Collection("Phone")]
    public class StartTests
    {
        [Fact]
        public void LayoutStartsOnItsMainPage()
        {
            using var phone = Phone.Start("Layout");
            Assert.Contains("Welcome to Layout.Main!", phone.Screen);
            Assert.IsType<NavigationPage>(phone.App.MainPage);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void DesignGalleryOpensEachPageAndGoesBack()
        {
            using var phone = Phone.Start("Design");
            var main = CurrentPage(phone);
            phone.Send("tap " + Number(phone, "Light Theme: Sliders"));
            Assert.Contains("SlidersPage", phone.Screen);
            phone.Send("back");
            // Same checks that back returns to the very same page instance, not a rebuilt one.
            Assert.Same(main, CurrentPage(phone));

            phone.Send("tap " + Number(phone, "Setting Page"));
            // This page opens modally, which the screen text marks with the "modal:" prefix.
            Assert.Contains("modal: SettingsPage", phone.Screen);
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void DesignThemeButtonsSwitchTheTheme()
        {
            using var phone = Phone.Start("Design");
            phone.Send("tap " + Number(phone, "Dark Theme: Buttons"));
            Assert.Contains(DarkBlueTheme.Instance, phone.App.Resources.MergedDictionaries);
            // The theme is swapped rather than added, so only one of the two dictionaries is
            // merged at a time.
            Assert.DoesNotContain(WhiteTheme.Instance, phone.App.Resources.MergedDictionaries);
            Assert.Contains("{background #0A3E69}", phone.Screen);

            // Going back puts the gallery on screen again, so Number can find the next label.
            phone.Send("back");
            phone.Send("tap " + Number(phone, "Light Theme: Buttons"));
            Assert.Contains(WhiteTheme.Instance, phone.App.Resources.MergedDictionaries);
            Assert.DoesNotContain(DarkBlueTheme.Instance, phone.App.Resources.MergedDictionaries);
            Assert.Contains("{background #FFFFFF}", phone.Screen);

            phone.Send("back");
            phone.Send("tap " + Number(phone, "Dark Theme: Entries"));
            Assert.Contains("Email  {#EDF2FA on default}", phone.Screen);
            phone.Send("back");
            phone.Send("tap " + Number(phone, "Light Theme: Entries"));
            Assert.Contains("Email  {#020E4F on default}", phone.Screen);
        }

        [Fact]
        public void DesignSliderShowsTheValueItIsMovedTo()
        {
            using var phone = Phone.Start("Design");
            phone.Send("tap " + Number(phone, "Light Theme: Sliders"));
            var slider = phone.Items.Last(item => item.Kind == "slider");
            phone.Send($"slide {slider.Number} 11.6");
            // Sliding to 11.6 reads back as 12.0, so the value lands on the nearest whole number.
            Assert.Equal(12.0, ((Slider)slider.Target).Value);
            // Splitting at "  {" drops the style note after the text, so "12  {...}" gives "12".
            Assert.Contains(phone.Items, item => item.Kind == "label" && item.Text.Split("  {")[0] == "12");
        }
    }
}
