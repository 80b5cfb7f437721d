/*
 * One screen of the multitouch panel preview: its type and button layout, the channels it shows,
 * what is drawn at each place of the screen (icons, background pictures, texts), the scene each
 * button calls, and its sub-screens (the pages a button opens). Each drawn part notifies its
 * change so the preview redraws it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using JaldeMex.Omega.Common.Toolkit;
using static JaldeMex.Omega.UI.Design.Controls.ProductParameter.MultitouchPreview.Multitouch;

namespace JaldeMex.Omega.UI.Design.Controls.ProductParameter.MultitouchPreview
{
    public class MultitouchScreen : NotifyPropertyChangedBase
    {
        private MultitouchChannelRender topLeftIcon;
        private MultitouchChannelRender topMiddleIcon;
        private MultitouchChannelRender topRightIcon;
        private MultitouchChannelRender middleLeftIcon;
        private MultitouchChannelRender middleRightIcon;
        private MultitouchChannelRender centerIcon;
        private MultitouchChannelRender bottomLeftIcon;
        private MultitouchChannelRender bottomMiddleIcon;
        private MultitouchChannelRender bottomRightIcon;
        private ImageSource circleMiddleBackground;
        private ImageSource verticalLeftBackground;
        private ImageSource verticalMiddleBackground;
        private ImageSource verticalRightBackground;
        private string middleLeftText;
        private string middleRightText;
        private string topScene;
        private string middleScene;
        private string bottomScene;

        /// <summary>
        /// The screen's identifier (the parameter that names it); sub-screens share it.
        /// </summary>
        public string Id { get; set; }
        public string Name { get; set; }
        public ScreenType ScreenType { get; set; }
        public ScreenButtonPositionExt ButtonPositionExt { get; set; }

        /// <summary>
        /// Set when the screen's settings give nothing that can be drawn.
        /// </summary>
        public bool NoPreviewAvailable { get; set; }
        public List<MultitouchChannel> Channels { get; } = new List<MultitouchChannel>();
        public MultitouchScreen ParentScreen { get; set; }
        public ObservableCollection<MultitouchScreen> SubScreens { get; set; } = new ObservableCollection<MultitouchScreen>();

        public MultitouchChannelRender TopLeftIcon
        {
            get => topLeftIcon;
            set => RaiseAndSetIfChanged(ref topLeftIcon, value);
        }

        public MultitouchChannelRender TopMiddleIcon
        {
            get => topMiddleIcon;
            set => RaiseAndSetIfChanged(ref topMiddleIcon, value);
        }

        public MultitouchChannelRender TopRightIcon
        {
            get => topRightIcon;
            set => RaiseAndSetIfChanged(ref topRightIcon, value);
        }

        public MultitouchChannelRender MiddleLeftIcon
        {
            get => middleLeftIcon;
            set => RaiseAndSetIfChanged(ref middleLeftIcon, value);
        }

        public MultitouchChannelRender MiddleRightIcon
        {
            get => middleRightIcon;
            set => RaiseAndSetIfChanged(ref middleRightIcon, value);
        }

        public MultitouchChannelRender CenterIcon
        {
            get => centerIcon;
            set => RaiseAndSetIfChanged(ref centerIcon, value);
        }

        public MultitouchChannelRender BottomLeftIcon
        {
            get => bottomLeftIcon;
            set => RaiseAndSetIfChanged(ref bottomLeftIcon, value);
        }

        public MultitouchChannelRender BottomMiddleIcon
        {
            get => bottomMiddleIcon;
            set => RaiseAndSetIfChanged(ref bottomMiddleIcon, value);
        }

        public MultitouchChannelRender BottomRightIcon
        {
            get => bottomRightIcon;
            set => RaiseAndSetIfChanged(ref bottomRightIcon, value);
        }

        public ImageSource CircleMiddleBackground
        {
            get => circleMiddleBackground;
            set => RaiseAndSetIfChanged(ref circleMiddleBackground, value);
        }

        public ImageSource VerticalLeftBackground
        {
            get => verticalLeftBackground;
            set => RaiseAndSetIfChanged(ref verticalLeftBackground, value);
        }

        public ImageSource VerticalMiddleBackground
        {
            get => verticalMiddleBackground;
            set => RaiseAndSetIfChanged(ref verticalMiddleBackground, value);
        }

        public ImageSource VerticalRightBackground
        {
            get => verticalRightBackground;
            set => RaiseAndSetIfChanged(ref verticalRightBackground, value);
        }

        public string MiddleLeftText
        {
            get => middleLeftText;
            set => RaiseAndSetIfChanged(ref middleLeftText, value);
        }

        public string MiddleRightText
        {
            get => middleRightText;
            set => RaiseAndSetIfChanged(ref middleRightText, value);
        }

        public string TopScene
        {
            get => topScene;
            set => RaiseAndSetIfChanged(ref topScene, value);
        }

        public string MiddleScene
        {
            get => middleScene;
            set => RaiseAndSetIfChanged(ref middleScene, value);
        }

        public string BottomScene
        {
            get => bottomScene;
            set => RaiseAndSetIfChanged(ref bottomScene, value);
        }
    }
}
