#pragma warning disable AVLN3001, AVLN3003, AVLN3013, AVLN3008, AVLN3010
#region Directives
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Data.Converters;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Threading;
#endregion
namespace JalsaVel.UI.Icon
{
	public class Settings : UserControl
	{
		public Settings() => InitializeComponent();
		#region Methods
		#region InitializeComponent
		private void InitializeComponent()
		{
#pragma warning disable IL2026
			AvaloniaXamlLoader.Load(this);
#pragma warning restore IL2026
		}
		#endregion
		#endregion
		#region FieldsAndProperties
		#endregion
	}
}
#pragma warning restore AVLN3001, AVLN3003, AVLN3013
