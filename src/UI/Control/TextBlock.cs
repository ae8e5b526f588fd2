using System;
using Avalonia;
using Avalonia.Controls.Documents;
using Avalonia.Input;
using JalsaVel.Process;
using JalsaVel.Resources;

namespace JalsaVel.UI.Control
{
    /// <summary>
    /// A text block coloured and weighted from the app palette, optionally clickable.
    /// </summary>
    public class TextBlock : Avalonia.Controls.TextBlock
    {
        private ResourceManager.AppColor textColor;
        private ResourceManager.Font font;
        private Action clickAction;
        private string link;

        protected override Type StyleKeyOverride => typeof(Avalonia.Controls.TextBlock);

        public ResourceManager.AppColor TextColor
        {
            get => textColor;
            set
            {
                textColor = value;
                Foreground = ResourceManager.GetColorBrush(value);
            }
        }

        public ResourceManager.Font Font
        {
            get => font;
            set
            {
                font = value;
                FontWeight = ResourceManager.GetFontWeight(value);
            }
        }

        /// <summary>
        /// Replaces the action run on a pointer press and shows the hand cursor.
        /// </summary>
        public void SetClickAction(Action action)
        {
            clickAction = action;
            Cursor = new Cursor(StandardCursorType.Hand);
        }

        protected override void OnPointerPressed(PointerPressedEventArgs e)
        {
            base.OnPointerPressed(e);
            if (link != null)
            {
                ProcessHandler.OpenUrl(link);
            }
            clickAction?.Invoke();
        }

        protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
        {
            base.OnPropertyChanged(change);
            if (change.Property == TextProperty)
            {
                showLinks(Text);
            }
        }

        /// <summary>
        /// A link comes as @@@text###address@@@ (News): its text is shown underlined and a press opens the address.
        /// </summary>
        private void showLinks(string text)
        {
            link = null;
            if (text == null || !text.Contains("@@@"))
            {
                Inlines?.Clear();
                return;
            }
            var inlines = new InlineCollection();
            var parts = text.Split("@@@");
            for (int i = 0; i < parts.Length; i++)
            {
                var linkParts = parts[i].Split("###", 2);
                if (i % 2 == 1 && linkParts.Length == 2)
                {
                    link ??= linkParts[1];
                    inlines.Add(new Run(linkParts[0]) { TextDecorations = Avalonia.Media.TextDecorations.Underline });
                }
                else
                {
                    inlines.Add(new Run(parts[i]));
                }
            }
            Inlines = inlines;
        }
    }
}
