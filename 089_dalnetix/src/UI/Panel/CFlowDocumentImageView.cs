/*
 * Extends the flow view with an image wrapped in a WPF Figure whose size and anchors come from
 * XML. Data adds "figure" and "image" child elements to the base attributes. The constructor nests
 * Image, BlockUIContainer and Figure in that order, copies the figure's size, anchors and padding,
 * and zeroes the extra spacing. The Figure and Image are exposed through properties; the
 * constructor itself does not insert the figure into the document.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml.Serialization;

using dalnetix.Core;
using dalnetix.UI.Util;
using System.Xml;
using dalnetix.Data;

namespace dalnetix.UI.Panel
{
    public sealed class CFlowDocumentImageView : CFlowDocumentView
    {
        #region Model

        public sealed class Data : CFlowDocumentView.Data
        {
            #region Constructors

            public Data(XmlReader xml) : base(xml)
            {
                LoadData(xml);
            }

            #endregion

            #region Properties

            public dalnetix.UI.Util.FigureData FigureData
            {
                get;
                private set;
            }

            public CoordinateData ImageData
            {
                get;
                private set;
            }

            #endregion

            #region Methods

            /// <summary>
            /// Same pattern as the base parsers: each child subtree is scanned, continue moves on
            /// to the next Read, and other element names are skipped.
            /// </summary>
            protected override void LoadDataAdditions(XmlReader xml)
            {
                while (xml.Read())
                {
                    switch (xml.NodeType)
                    {
                        case XmlNodeType.Element:

                            switch (xml.Name)
                            {
                                case "figure":
                                    this.FigureData = new FigureData(xml);
                                    continue;
                                case "image":
                                    this.ImageData = new CoordinateData(xml);
                                    continue;
                            }

                            break;
                    }
                }
            }

            #endregion
        }

        #endregion

        #region Attributes

        Data data;

        Figure figure;

        Image image;

        BlockUIContainer block;

        #endregion

        #region Constructors

        public CFlowDocumentImageView() : base() { }

        /// <summary>
        /// Reads both ImageData and FigureData right away, so the XML needs both an "image" and a
        /// "figure" child.
        /// </summary>
        public CFlowDocumentImageView(Data data, System.Windows.Controls.Panel parent)
            : base(data, parent)
        {
            // Hold data (just in case it will need to be passed along)
            this.data = data;

            this.image = new Image();
            // The image can shrink below these sizes but never grow past them.
            this.image.MaxWidth = data.ImageData.Coordinate.Width;
            this.image.MaxHeight = data.ImageData.Coordinate.Height;

            // The Image sits in a BlockUIContainer because a Figure only holds blocks.
            this.block = new BlockUIContainer(image);
            this.figure = new Figure(block);

            this.figure.Width = data.FigureData.Width;
            this.figure.Height = data.FigureData.Height;
            this.figure.HorizontalAnchor = data.FigureData.HorizontalAnchor;
            this.figure.VerticalAnchor = data.FigureData.VerticalAnchor;
            this.figure.Padding = data.FigureData.Padding;

            InitializeSettings();

            // The base constructor already adds the view to parent, so this check stops it from
            // being added a second time.
            if (!parent.Children.Contains(this))
            {
                parent.Children.Add(this);
            }
        }

        #endregion

        #region Properties

        public Figure Figure
        {
            get
            {
                return this.figure;
            }
        }

        public Image Image
        {
            get
            {
                return this.image;
            }
        }

        #endregion

        #region Methods

        private void InitializeSettings()
        {
            // Uniform keeps the aspect ratio, and Both lets the image scale up or down to fit
            // within its maximum size.
            this.image.Stretch = Stretch.Uniform;
            this.image.StretchDirection = StretchDirection.Both;

            this.block.Margin = new Thickness();
            this.block.Padding = new Thickness();

            // With zero margins and padding, the figure's size and padding from the data are the
            // only spacing around the image.
            this.figure.Margin = new Thickness();
        }

        #endregion
    }
}
