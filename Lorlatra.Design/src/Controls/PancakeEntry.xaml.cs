using System;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace Lorlatra.Design.Controls
{
    /// <summary>
    /// Styled PancakeView based Entry
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PancakeEntry : PancakeView
    {
        /// <summary>
        /// Determines whether to mask the text of the Entry
        /// </summary>

        public bool IsPassword
        {
            get => entry.IsPassword;
            set
            {
                // Comparing through the getter skips the write and the notification when nothing
                // changes, so bindings only hear about real toggles.
                if (IsPassword == value)
                    return;

                entry.IsPassword = value;
                OnPropertyChanged(nameof(IsPassword));
            }
        }
        /// <summary>
        /// The text of the Entry
        /// </summary>
        public string Text
        {
            get => entry.Text;
            set
            {
                // Ordinal comparison means a change only in letter case still counts as new text
                // and raises a notification.
                if (string.Equals(Text, value, StringComparison.Ordinal))
                    return;

                entry.Text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        /// <summary>
        /// Creates a new <see cref="PancakeEntry" /> control.
        /// </summary>
        public PancakeEntry()
        {
            // Must run first: it creates the inner entry that both properties read and write.
            InitializeComponent();
        }
    }
}
