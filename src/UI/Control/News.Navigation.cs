using Avalonia;
using Avalonia.Controls.Shapes;
using JalsaVel.Session;

namespace JalsaVel.UI.Control
{
    public partial class News
    {
        /// <summary>
        /// One dot per news item, in list order; pressing a dot shows its news.
        /// </summary>
        private void addNavigation()
        {
            // Dots are built from the News count at the moment of the call and added after any
            // dots already there.
            for (int i = 0; i < SessionManager.SessionStorage.News.Count; i++)
            {
                // A copy for the handler; capturing i would give every dot the final count.
                int number = i;
                Ellipse circle = new Ellipse
                {
                    Width = 10,
                    Height = 10,
                    StrokeThickness = 2,
                    Margin = new Thickness(0, 0, 8, 0),
                    VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center
                };
                circle.PointerPressed += (s, e) => setNews(number);
                newsNavigator.Children.Add(circle);
            }
        }
    }
}
