using System;
using Avalonia.Input;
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
            clickAction?.Invoke();
        }
    }
}
