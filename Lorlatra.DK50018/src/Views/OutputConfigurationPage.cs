/*
 * Builds, in code, a settings page for one output's brightness and its fade, flash and pulse
 * effects. InitializeComponent assembles each row from small static factories that create a
 * control and bind it by path to the page's BindingContext. Value labels share their slider's
 * path, so each shows the slider's current number. Colours and button styles are dynamic
 * resources, so keys such as PrimaryColor must exist in application resources.
 */
using Lorlatra.Design.Controls;
using Lorlatra.Layout.Types;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using TextExtension = Lorlatra.Layout.MarkupExtension.Text;
using TextType = Lorlatra.Layout.Types.TextType;

namespace Lorlatra.DK50018.Views
{
    public partial class OutputConfigurationPage : ContentPage
    {
        /// <summary>
        /// Builds the page in code: row 0 holds the header, row 1 the busy indicator bound to
        /// IsBusy, row 2 the scrolling settings; the output-colour row and Remove button start
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {
            var activityIndicator = new ActivityIndicator
            {
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(activityIndicator, 1);
            activityIndicator.SetDynamicResource(ActivityIndicator.ColorProperty, "PrimaryColor");
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");

            var randomEffectRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = 5,
                Children =
                {
                    CreateTextLabel(TextType.BlinkEffect),
                    CreateSwitch("RandomEffect")
                }
            };
            randomEffectRow.SetBinding(VisualElement.IsVisibleProperty, "FadeEffect");

            var scrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(10, 0, 10, 10),
                Content = new StackLayout
                {
                    Children =
                    {
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Margin = 5,
                            IsVisible = false,
                            Children =
                            {
                                CreateTextLabel(TextType.OutputColor),
                                CreateSwitch("AddressState")
                            }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Margin = 5,
                            Children =
                            {
                                CreateTextLabel(TextType.BrigtnessColor),
                                CreateBoundLabel("Light"),
                                CreateSlider(15, "Light", BindingMode.TwoWay, "LightSliderCommand", null)
                            }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Margin = 5,
                            Children =
                            {
                                CreateTextLabel(TextType.FadeEffect),
                                CreateSwitch("FadeEffect")
                            }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Margin = 5,
                            Children =
                            {
                                CreateBoundLabel("FadeSpeed"),
                                CreateSlider(255, "FadeSpeed", BindingMode.TwoWay, "FadeSliderCommand", "FadeEffect")
                            }
                        },
                        randomEffectRow,
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Margin = 5,
                            Children =
                            {
                                CreateTextLabel(TextType.FlashingEffect),
                                CreateSwitch("FlashEffect")
                            }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Margin = 5,
                            Children =
                            {
                                CreateBoundLabel("FlashSpeed"),
                                CreateSlider(255, "FlashSpeed", BindingMode.TwoWay, "FlashSliderCommand", "FlashEffect")
                            }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Margin = 5,
                            Children =
                            {
                                CreateTextLabel(TextType.PulseMode),
                                CreateSwitch("PulseMode")
                            }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Margin = 5,
                            Children =
                            {
                                CreateBoundLabel("PulseSpeed"),
                                CreateSlider(255, "PulseSpeed", BindingMode.Default, "PulseSliderCommand", "PulseMode")
                            }
                        },
                        CreateButton(TextType.Remove, "RemoveCommand", "LightBlueButton", false),
                        CreateButton(TextType.Try, "TryCommand", "LightBlueButton", true),
                        CreateButton(TextType.Save, "SaveCommand", "LightBlueButton", true),
                        CreateButton(TextType.Cancel, "CancelCommand", "DarkBlueButton", true)
                    }
                }
            };
            Grid.SetRow(scrollView, 2);

            var layout = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition
                    {
                        Height = GridLength.Auto
                    },
                    new RowDefinition
                    {
                        Height = GridLength.Auto
                    },
                    new RowDefinition
                    {
                        Height = GridLength.Star
                    }
                },
                Children =
                {
                    new NavHeader(),
                    activityIndicator,
                    scrollView
                }
            };
            NavigationPage.SetHasNavigationBar(this, false);
            Content = layout;
        }

        private static string GetText(TextType textType)
        {
            // Calls the shared text markup extension directly with a null service provider, so the
            // label text is fixed once at build time and won't follow a later language change.
            return (string)((IMarkupExtension)new TextExtension { Type = textType }).ProvideValue(null);
        }

        private static Label CreateTextLabel(TextType textType)
        {
            // The same size and vertical centring as bound labels keep static and value text
            // aligned within a row.
            return new Label
            {
                Text = GetText(textType),
                FontSize = 16,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
        }

        private static Label CreateBoundLabel(string textPath)
        {
            var label = new Label
            {
                FontSize = 16,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // Default mode for Label.Text is one-way, so the label only displays the view-model
            // value, converted to string.
            label.SetBinding(Label.TextProperty, textPath);
            return label;
        }

        private static Switch CreateSwitch(string isToggledPath)
        {
            var toggle = new Switch
            {
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            toggle.SetDynamicResource(Switch.ThumbColorProperty, "PrimaryColor");
            toggle.SetDynamicResource(Switch.OnColorProperty, "SecondaryColor");
            // IsToggled binds two-way by default, so flipping the switch writes back to the view
            // model.
            toggle.SetBinding(Switch.IsToggledProperty, isToggledPath);
            return toggle;
        }

        /// <summary>
        /// Value stays within 0..maximum; the drag-completed command fires once on release rather
        /// than on every value change. A null isEnabledPath leaves the slider always enabled.
        /// </summary>
        private static Slider CreateSlider(double maximum, string valuePath, BindingMode valueMode, string dragCompletedCommandPath, string isEnabledPath)
        {
            // Maximum is assigned before Minimum. With a positive maximum, the range stays
            // ordered, e.g. 0..15 for Light and 0..255 for speeds.
            var slider = new Slider
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                MaximumTrackColor = Color.Gray,
                HeightRequest = 15,
                Margin = 10,
                Maximum = maximum,
                Minimum = 0
            };
            slider.SetDynamicResource(Slider.ThumbColorProperty, "PrimaryColor");
            slider.SetDynamicResource(Slider.MinimumTrackColorProperty, "SecondaryColor");
            // BindingMode.Default uses Slider.Value's own default, which is two-way.
            slider.SetBinding(Slider.ValueProperty, valuePath, valueMode);
            slider.SetBinding(Slider.DragCompletedCommandProperty, dragCompletedCommandPath);
            // Only effect sliders pass a switch path, so each is usable only while its effect is
            // on.
            if (isEnabledPath != null)
            {
                slider.SetBinding(VisualElement.IsEnabledProperty, isEnabledPath);
            }
            return slider;
        }

        private static Button CreateButton(TextType textType, string commandPath, string styleKey, bool isVisible)
        {
            var button = new Button
            {
                Text = GetText(textType)
            };
            button.SetBinding(Button.CommandProperty, commandPath);
            // Dynamic resource lets the button style follow theme changes at runtime.
            button.SetDynamicResource(VisualElement.StyleProperty, styleKey);
            button.VerticalOptions = LayoutOptions.End;
            button.Margin = 5;
            // IsVisible is set once, not bound, so a hidden button like Remove stays hidden
            // regardless of its command.
            button.IsVisible = isVisible;
            return button;
        }
    }
}
