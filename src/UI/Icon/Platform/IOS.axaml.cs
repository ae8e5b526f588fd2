/*
 * Avalonia user control whose constructor loads its XAML markup onto this instance.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace JalsaVel.UI.Icon.Platform;

public class IOS : UserControl
{
    public IOS()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
    }
}
