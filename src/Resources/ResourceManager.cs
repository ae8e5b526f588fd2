/*
 * Maps the program's symbolic resource names to Avalonia objects. AppColor gives a new immutable
 * brush, Font gives a weight, and Icon gives a new vector icon control. ImageType and the app icon
 * give asset streams, and GetTerms reads embedded text files. Brushes, controls and streams are
 * created anew on each call. Unmapped enum values throw ArgumentOutOfRangeException, except in
 * GetFontWeight, which falls back to Normal.
 */
using System;
using System.IO;
using System.Reflection;
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Media.Immutable;
using Avalonia.Platform;

namespace JalsaVel.Resources
{
    /// <summary>
    /// The program's palette, font weights, vector icons, terms texts and bundled images.
    /// </summary>
    public static class ResourceManager
    {
        /// <summary>
        /// A new member needs a matching arm in GetColorBrush, or asking for it throws.
        /// </summary>
        public enum AppColor
        {
            Text,
            TextDark,
            BackgroundAccent,
            SecondaryAccent,
            Calendar,
            White,
            InactiveGrey,
            ToolTipText,
            BackgroundDialog,
            Green,
            Red,
            NewsCircle,
            NewsCircleBackground
        }

        /// <summary>
        /// Regular has no case of its own in GetFontWeight and maps through the default to
        /// FontWeight.Normal.
        /// </summary>
        public enum Font
        {
            Regular,
            Medium,
            Bold
        }

        /// <summary>
        /// One member per class under UI/Icon, named as the class.
        /// </summary>
        public enum Icon
        {
            ArrowDown,
            ArrowUp,
            Benchmark,
            Changelog,
            Cpu,
            EmptyList,
            Gpu,
            InfoIcon,
            Mail,
            NewsInfo,
            Nok,
            PlayAndEarnSmall,
            Settings,
            ShopJalsaVel,
            Star,
            Start,
            Stop,
            WalletJalsaVel,
            /// <summary>
            /// AE to XVG map to UI.Icon.Crypto, and the groups after them map to Platform, Social
            /// and Status in turn.
            /// </summary>
            AE,
            ETC,
            ETH,
            GHX,
            RVN,
            XMR,
            XVG,
            Android,
            Gh,
            IOS,
            PC,
            Special,
            Web,
            DiscordMini,
            FacebookMini,
            TelegramMini,
            TwitterMini,
            Canceled,
            Done,
            InProgress
        }

        /// <summary>
        /// Each member needs a case in GetImageStream, or asking for it throws.
        /// </summary>
        public enum ImageType
        {
            Logo
        }

        public static IBrush GetColorBrush(AppColor color)
        {
            // Color.Parse runs on every call, so a malformed literal throws only when that colour
            // is first asked for.
            string hex = color switch
            {
                AppColor.Text => "#F2F2F2",
                AppColor.TextDark => "#8B919A",
                AppColor.BackgroundAccent => "#1D2126",
                AppColor.SecondaryAccent => "#343A42",
                AppColor.Calendar => "#2B3138",
                AppColor.White => "#F9F9F9",
                AppColor.InactiveGrey => "#2A2E33",
                AppColor.ToolTipText => "#1D2126",
                AppColor.BackgroundDialog => "#252A30",
                AppColor.Green => "#2AD46F",
                AppColor.Red => "#FF0F37",
                AppColor.NewsCircle => "#F2F2F2",
                AppColor.NewsCircleBackground => "#4A5059",
                _ => throw new ArgumentOutOfRangeException(nameof(color))
            };

            // Each call allocates its own brush, so no two callers share an instance through this
            // method.
            return new ImmutableSolidColorBrush(Color.Parse(hex));
        }

        public static FontWeight GetFontWeight(Font font)
        {
            switch (font)
            {
                case Font.Medium:
                    return FontWeight.Medium;
                case Font.Bold:
                    return FontWeight.Bold;
                default:
                    return FontWeight.Normal;
            }
        }

        /// <summary>
        /// A control can have only one parent, which is why every call builds a new icon rather
        /// than handing out a shared one.
        /// </summary>
        public static Control GetXamlIcon(Icon icon)
        {
            return icon switch
            {
                Icon.ArrowDown => new UI.Icon.ArrowDown(),
                Icon.ArrowUp => new UI.Icon.ArrowUp(),
                Icon.Benchmark => new UI.Icon.Benchmark(),
                Icon.Changelog => new UI.Icon.Changelog(),
                Icon.Cpu => new UI.Icon.Cpu(),
                Icon.EmptyList => new UI.Icon.EmptyList(),
                Icon.Gpu => new UI.Icon.Gpu(),
                Icon.InfoIcon => new UI.Icon.InfoIcon(),
                Icon.Mail => new UI.Icon.Mail(),
                Icon.NewsInfo => new UI.Icon.NewsInfo(),
                Icon.Nok => new UI.Icon.Nok(),
                Icon.PlayAndEarnSmall => new UI.Icon.PlayAndEarnSmall(),
                Icon.Settings => new UI.Icon.Settings(),
                Icon.ShopJalsaVel => new UI.Icon.ShopJalsaVel(),
                Icon.Star => new UI.Icon.Star(),
                Icon.Start => new UI.Icon.Start(),
                Icon.Stop => new UI.Icon.Stop(),
                Icon.WalletJalsaVel => new UI.Icon.WalletJalsaVel(),
                Icon.AE => new UI.Icon.Crypto.AE(),
                Icon.ETC => new UI.Icon.Crypto.ETC(),
                Icon.ETH => new UI.Icon.Crypto.ETH(),
                Icon.GHX => new UI.Icon.Crypto.GHX(),
                Icon.RVN => new UI.Icon.Crypto.RVN(),
                Icon.XMR => new UI.Icon.Crypto.XMR(),
                Icon.XVG => new UI.Icon.Crypto.XVG(),
                Icon.Android => new UI.Icon.Platform.Android(),
                Icon.Gh => new UI.Icon.Platform.Gh(),
                Icon.IOS => new UI.Icon.Platform.IOS(),
                Icon.PC => new UI.Icon.Platform.PC(),
                Icon.Special => new UI.Icon.Platform.Special(),
                Icon.Web => new UI.Icon.Platform.Web(),
                Icon.DiscordMini => new UI.Icon.Social.DiscordMini(),
                Icon.FacebookMini => new UI.Icon.Social.FacebookMini(),
                Icon.TelegramMini => new UI.Icon.Social.TelegramMini(),
                Icon.TwitterMini => new UI.Icon.Social.TwitterMini(),
                Icon.Canceled => new UI.Icon.Status.Canceled(),
                Icon.Done => new UI.Icon.Status.Done(),
                Icon.InProgress => new UI.Icon.Status.InProgress(),
                _ => throw new ArgumentOutOfRangeException(nameof(icon))
            };
        }

        /// <summary>
        /// The terms of use shipped for the language, or the English ones when it has none.
        /// </summary>
        public static string GetTerms(string iso)
        {
            // Embedded resource names join the default namespace and the folder path, so iso "de"
            // looks up JalsaVel.Resources.Terms.de.txt.
            Assembly assembly = Assembly.GetExecutingAssembly();
            // When the English file is also absent, stream is null and the StreamReader
            // constructor throws ArgumentNullException.
            Stream stream = assembly.GetManifestResourceStream("JalsaVel.Resources.Terms." + iso + ".txt")
                ?? assembly.GetManifestResourceStream("JalsaVel.Resources.Terms.en.txt");

            // Disposing the reader also closes the resource stream.
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        public static Stream GetIconBitmapStream()
        {
            // avares addresses name resources inside the JalsaVel assembly, and the caller must
            // dispose the returned stream.
            return AssetLoader.Open(new Uri("avares://JalsaVel/Assets/icon.png"));
        }

        public static Stream GetImageStream(ImageType image)
        {
            switch (image)
            {
                case ImageType.Logo:
                    return AssetLoader.Open(new Uri("avares://JalsaVel/Assets/logo.png"));
                default:
                    throw new ArgumentOutOfRangeException(nameof(image));
            }
        }
    }
}
