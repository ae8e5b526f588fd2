/*
 * Avalonia user control whose constructor loads its paired XAML markup into itself.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Icon.Platform;

public class Android : UserControl
{
    public Android()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
}
