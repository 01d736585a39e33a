// Stands in for Xamarin.Essentials' DeviceDisplay: a phone-sized screen of 1080 x 2280 pixels at
// density 2.75 (392 x 829 device-independent units), the size the phone stand-in gives its pages.
namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo { get; } = new DisplayInfo(1080, 2280, 2.75);
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density) { Width = width; Height = height; Density = density; }
        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
        public override string ToString() => $"Width: {Width}, Height: {Height}, Density: {Density}";
    }
}
