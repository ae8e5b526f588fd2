/*
 * Pairs a button with a combo box of three benchmark modes: choosing an item stores the mode and
 * rebuilds the button caption from translated strings, and clicking the button re-raises Click
 * with this control as sender. Callers show or hide mode items with ChangeIsVisible, then call
 * RestoreLastState or ChooseFirstAvailable so the selection lands on a visible item. Setting Text
 * replaces the caption and hides the combo box until refreshText shows it again.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using JalsaVel.Translation;
using System;

namespace JalsaVel.UI.Control
{
	public class ComboBoxButton : UserControl
	{
		private Mode selectedItem;
		/// <summary>
		/// Picks the caption prefix in refreshText; setting it through IsTryAgain does not rebuild
		/// the caption, so it shows only after the next mode change.
		/// </summary>
		private bool isTryAgain;

		public ComboBoxButton()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			AvaloniaXamlLoader.Load(this);
			liteLabel.Text = TranslationManager.T.View.Benchmark.Lite;
			liteInfo.Text = TranslationManager.T.ToolTip.BenchmarkLiteInfo;
			fullLabel.Text = TranslationManager.T.View.Benchmark.Full;
			fullInfo.Text = TranslationManager.T.ToolTip.BenchmarkFullInfo;
			failedOnlyLabel.Text = TranslationManager.T.View.Benchmark.FailedOnly;
			failedOnlyInfo.Text = TranslationManager.T.ToolTip.BenchmarkFailedOnlyInfo;
		}

		private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Indices 0, 1 and 2 map to Lite, Full and FailedOnly in that order; any other index,
			// such as -1, keeps the stored mode but still refreshes the caption.
			switch (comboBox.SelectedIndex)
			{
				case 0:
					selectedItem = Mode.Lite;
					break;

				case 1:
					selectedItem = Mode.Full;
					break;

				case 2:
					selectedItem = Mode.FailedOnly;
					break;
			}

			refreshText();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			Click?.Invoke(this, e);
		}

		public Mode SelectedItem
		{
			get
			{
				return selectedItem;
			}

			set
			{
				selectedItem = value;
				// Only the caption changes here; the combo box's SelectedIndex is left as it was.
				refreshText();
			}
		}

		public bool IsEnabled
		{
			get
			{
				return button.IsEnabled;
			}

			set
			{
				// The chained assignment sets the control, combo box and button together, while
				// the getter reports only the button's state.
				base.IsEnabled = comboBox.IsEnabled = button.IsEnabled = value;
			}
		}

		public string Text
		{
			get
			{
				return (string)button.Content;
			}

			set
			{
				// Stays hidden until refreshText runs after a mode change.
				comboBox.IsVisible = false;
				button.Content = value;
			}
		}

		public bool IsTryAgain
		{
			set
			{
				isTryAgain = value;
			}
		}

		public void ChangeIsVisible(Mode m, bool visible)
		{
			switch (m)
			{
				case Mode.Lite:
					lite.IsVisible = visible;
					break;

				case Mode.Full:
					full.IsVisible = visible;
					break;

				case Mode.FailedOnly:
					failedOnly.IsVisible = visible;
					break;
			}
		}

		public void ChooseFirstAvailable()
		{
			// Tries Lite, then Full, then FailedOnly; if none is visible, the mode and caption
			// stay unchanged.
			if (lite.IsVisible)
			{
				SelectedItem = Mode.Lite;
				return;
			}

			if (full.IsVisible)
			{
				SelectedItem = Mode.Full;
				return;
			}

			if (failedOnly.IsVisible)
			{
				SelectedItem = Mode.FailedOnly;
				return;
			}
		}

		public void RestoreLastState()
		{
			// Re-assigning the same mode through the property rebuilds the caption; for example, a
			// stored Full whose item is hidden falls through to ChooseFirstAvailable.
			if (selectedItem == Mode.Lite && lite.IsVisible)
			{
				SelectedItem = selectedItem;
				return;
			}

			if (selectedItem == Mode.Full && full.IsVisible)
			{
				SelectedItem = selectedItem;
				return;
			}

			if (selectedItem == Mode.FailedOnly && failedOnly.IsVisible)
			{
				SelectedItem = selectedItem;
				return;
			}

			ChooseFirstAvailable();
		}

		private void refreshText()
		{
			switch (selectedItem)
			{
				case Mode.Lite:
					// With isTryAgain false this yields the Benchmark text followed by the Lite
					// label in parentheses.
					button.Content = (isTryAgain ? TranslationManager.T.View.Benchmark.TryAgain : TranslationManager.T.Common.Benchmark) + " (" + TranslationManager.T.View.Benchmark.Lite + ")";
					break;
				case Mode.Full:
					button.Content = (isTryAgain ? TranslationManager.T.View.Benchmark.TryAgain : TranslationManager.T.Common.Benchmark) + " (" + TranslationManager.T.View.Benchmark.Full + ")";
					break;
				case Mode.FailedOnly:
					button.Content = (isTryAgain ? TranslationManager.T.View.Benchmark.TryAgain : TranslationManager.T.Common.Benchmark) + " (" + TranslationManager.T.View.Benchmark.FailedOnly + ")";
					break;
			}
			comboBox.IsVisible = true;
		}

		internal Grid grid
		{
			get
			{
				// Looks the control up by name on every access; nothing is cached.
				return this.FindControl<Grid>("grid");
			}
		}

		internal Button button
		{
			get
			{
				return this.FindControl<Button>("button");
			}
		}

		internal ComboBox comboBox
		{
			get
			{
				return this.FindControl<ComboBox>("comboBox");
			}
		}

		internal ComboBoxItem lite
		{
			get
			{
				return this.FindControl<ComboBoxItem>("lite");
			}
		}

		internal TextBlock liteLabel
		{
			get
			{
				return this.FindControl<TextBlock>("liteLabel");
			}
		}

		internal Info liteInfo
		{
			get
			{
				return this.FindControl<Info>("liteInfo");
			}
		}

		internal ComboBoxItem full
		{
			get
			{
				return this.FindControl<ComboBoxItem>("full");
			}
		}

		internal TextBlock fullLabel
		{
			get
			{
				return this.FindControl<TextBlock>("fullLabel");
			}
		}

		internal Info fullInfo
		{
			get
			{
				return this.FindControl<Info>("fullInfo");
			}
		}

		internal ComboBoxItem failedOnly
		{
			get
			{
				return this.FindControl<ComboBoxItem>("failedOnly");
			}
		}

		internal TextBlock failedOnlyLabel
		{
			get
			{
				return this.FindControl<TextBlock>("failedOnlyLabel");
			}
		}

		internal Info failedOnlyInfo
		{
			get
			{
				return this.FindControl<Info>("failedOnlyInfo");
			}
		}

		/// <summary>
		/// Member order matches the combo box indices used in ComboBox_SelectionChanged.
		/// </summary>
		public enum Mode
		{
			Lite,
			Full,
			FailedOnly
		}

		public event EventHandler Click;
	}
}
