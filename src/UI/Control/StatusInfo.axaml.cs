/*
 * Shows one of three indicators for a tri-state result, named ok, nok and unknown. Setting Result
 * stores the state and makes only the matching element visible, hiding the other two. After the
 * markup loads, the constructor colours the ok and nok path strokes with the application's green
 * and red brushes.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Control
{
    public class StatusInfo : UserControl
    {
        public enum StatusState
        {
            Unknown, Ok, Nok
        }

        /// <summary>
        /// Backing value for Result. It defaults to Unknown, the enum's first member, without
        /// changing any visibility.
        /// </summary>
        private StatusState statusState;

        public StatusInfo()
        {
            InitializeComponent();
        }

        public StatusState Result
        {
            get
            {
                return this.statusState;
            }
            set
            {
                this.statusState = value;
                // A cast value outside the three named states matches no case. It is still stored,
                // but every indicator keeps its current visibility.
                switch (this.statusState)
                {
                    case StatusState.Ok:
                        this.ok.IsVisible = true;
                        // The chained assignment hides both of the other indicators in one
                        // statement.
                        this.nok.IsVisible = this.unknown.IsVisible = false;
                        break;

                    case StatusState.Nok:
                        this.nok.IsVisible = true;
                        this.ok.IsVisible = this.unknown.IsVisible = false;
                        break;

                    case StatusState.Unknown:
                        this.unknown.IsVisible = true;
                        this.ok.IsVisible = this.nok.IsVisible = false;
                        break;
                }
            }
        }

        internal Avalonia.Controls.Shapes.Path ok
        {
            get
            {
                return this.FindControl<Avalonia.Controls.Shapes.Path>("ok");
            }
        }

        internal Avalonia.Controls.Shapes.Path nok
        {
            get
            {
                return this.FindControl<Avalonia.Controls.Shapes.Path>("nok");
            }
        }

        internal Viewbox unknown
        {
            get
            {
                return this.FindControl<Viewbox>("unknown");
            }
        }

        /// <summary>
        /// Loading must come before prepareColors, because ok and nok are looked up in the loaded
        /// markup.
        /// </summary>
        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            this.prepareColors();
        }

        private void prepareColors()
        {
            // The ok and nok strokes are set once here, so changing Result later only switches
            // visibility and never recolours them.
            this.ok.Stroke = JalsaVel.Resources.ResourceManager.GetColorBrush(JalsaVel.Resources.ResourceManager.AppColor.Green);
            this.nok.Stroke = JalsaVel.Resources.ResourceManager.GetColorBrush(JalsaVel.Resources.ResourceManager.AppColor.Red);
        }
    }
}
