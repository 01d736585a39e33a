// Stands in for FFImageLoading.Forms' CachedImage: a plain Xamarin.Forms Image that also carries a loading
// placeholder and a cache type (no caching, no GIF animation of its own).
namespace FFImageLoading.Cache
{
    public enum CacheType { None }
}

namespace FFImageLoading.Forms
{
    using FFImageLoading.Cache;
    using Xamarin.Forms;

    public class CachedImage : Image
    {
        public static readonly BindableProperty LoadingPlaceholderProperty =
            BindableProperty.Create(nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage));

        public static readonly BindableProperty CacheTypeProperty =
            BindableProperty.Create(nameof(CacheType), typeof(CacheType?), typeof(CachedImage));

        public ImageSource LoadingPlaceholder
        {
            get => (ImageSource)GetValue(LoadingPlaceholderProperty);
            set => SetValue(LoadingPlaceholderProperty, value);
        }

        public CacheType? CacheType
        {
            get => (CacheType?)GetValue(CacheTypeProperty);
            set => SetValue(CacheTypeProperty, value);
        }
    }
}
