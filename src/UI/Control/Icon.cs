using System;
using System.Linq;
using Avalonia;
using Avalonia.Controls.Shapes;
using Avalonia.LogicalTree;
using Avalonia.Media;
using Avalonia.Rendering;
using JalsaVel.Resources;

namespace JalsaVel.UI.Control
{
    /// <summary>
    /// Shows one of the UI/Icon vector icons, shrunk to fit when it is larger than the space given.
    /// Setting Color paints all of its shapes.
    /// </summary>
    public class Icon : Avalonia.Controls.Viewbox, ICustomHitTest
    {
        private ResourceManager.Icon type;
        private ResourceManager.AppColor color;
        private bool isColorSet;

        public Icon()
        {
            Stretch = Stretch.Uniform;
            StretchDirection = StretchDirection.DownOnly;
        }

        public ResourceManager.Icon Type
        {
            get => type;
            set
            {
                type = value;
                Child = ResourceManager.GetXamlIcon(value);
                paint();
            }
        }

        public ResourceManager.AppColor Color
        {
            get => color;
            set
            {
                color = value;
                isColorSet = true;
                paint();
            }
        }

        /// <summary>
        /// The whole box takes pointer input, not only the painted parts of the icon.
        /// </summary>
        public bool HitTest(Point point)
        {
            return new Rect(Bounds.Size).Contains(point);
        }

        /// <summary>
        /// A stroked shape gets the colour as its stroke, any other as its fill.
        /// </summary>
        private void paint()
        {
            if (!isColorSet || Child == null)
            {
                return;
            }

            IBrush brush = ResourceManager.GetColorBrush(color);

            foreach (Shape shape in Child.GetLogicalDescendants().OfType<Shape>())
            {
                if (shape.Stroke != null)
                {
                    shape.Stroke = brush;
                }
                else
                {
                    shape.Fill = brush;
                }
            }
        }
    }
}
