// Stand-in for the Elysium library, which is not served here: a button that shows its Header
// beside its content and opens its Submenu under itself when clicked.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Elysium.Controls
{
    public class DropDownCommandButton : Button
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(DropDownCommandButton));

        public static readonly DependencyProperty SubmenuProperty =
            DependencyProperty.Register("Submenu", typeof(Submenu), typeof(DropDownCommandButton));

        static DropDownCommandButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DropDownCommandButton), new FrameworkPropertyMetadata(typeof(DropDownCommandButton)));
        }

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public Submenu Submenu
        {
            get { return (Submenu)GetValue(SubmenuProperty); }
            set { SetValue(SubmenuProperty, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();
            if (Submenu != null)
            {
                Submenu.PlacementTarget = this;
                Submenu.Placement = PlacementMode.Bottom;
                Submenu.IsOpen = true;
            }
        }
    }

    /// <summary>
    /// The menu of MenuItems that a DropDownCommandButton opens.
    /// </summary>
    public class Submenu : ContextMenu
    {
    }
}
