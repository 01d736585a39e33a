/*
 * An Entry with a plain CLR TintColor property that raises PropertyChanged only when the value
 * actually changes.
 */
using Xamarin.Forms;

namespace Lorlatra.Design.Controls
{
    public class CustomEntry : Entry
    {
        private Color _tintColor;
        public Color TintColor
        {
            get => _tintColor;
            set
            {
                if (_tintColor == value)
                    return;

                _tintColor = value;

                // With no argument, the caller's name, TintColor, is sent as the changed property.
                OnPropertyChanged();
            }
        }
    }
}
