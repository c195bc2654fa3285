using System;

using aqua;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
    /// <summary>
    /// Loading screen shown while the game data is loaded.
    /// </summary>

    public class InitialiseLoadingScreen : Scene
    {
        Panel sceneBackgroundPanel;
        Label loadingText_;
        Panel loadingPanel_;
        private LayoutOrientation _currentLayoutOrientation;
        private void InitializeWidget()
        {
            // Defaults to the landscape layout with a 960x544 design size.
            InitializeWidget(LayoutOrientation.Horizontal);
        }

        /// <summary>
        /// Called once to initialize components of Scene.
        /// </summary>
        private void InitializeWidget(LayoutOrientation orientation)
        {
            sceneBackgroundPanel = new Panel();
            sceneBackgroundPanel.Name = "sceneBackgroundPanel";
            loadingText_ = new Label();
            loadingText_.Name = "loadingText_";
            loadingPanel_ = new Panel();
            loadingPanel_.Name = "loadingPanel_";
            

            // sceneBackgroundPanel
            sceneBackgroundPanel.BackgroundColor = new UIColor(1.0f, 1.0f, 1.0f, 1.000000f);

            // loadingText_
            loadingText_.TextColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
            loadingText_.Font = new UIFont(FontAlias.System, 22, FontStyle.Regular);
            loadingText_.TextTrimming = TextTrimming.Word;
            loadingText_.LineBreak = LineBreak.Word;
            loadingText_.HorizontalAlignment = HorizontalAlignment.Center;
            
            // loadingPanel_
            loadingPanel_.BackgroundColor = new UIColor(1.0f, 1.0f, 1.0f, 1.000000f);
            // Clipping keeps loadingText_, a child of this panel, drawn only within the panel's
            // bounds.
            loadingPanel_.Clip = true;
            
                        // Construct widget tree            
            loadingPanel_.AddChildLast(loadingText_);

            // The background is added first so loadingPanel_ sits above it in the widget tree.
            this.RootWidget.AddChildLast(sceneBackgroundPanel);
            this.RootWidget.AddChildLast(loadingPanel_);
            // Apply layout orientation
            SetWidgetLayout(orientation);
                        // Update all texts
            UpdateLanguage();
        }

        /// <summary>
        /// Set the layout orientation for this scene.
        /// Scene is a layout in which everything is positioned and sized in device-independent units. 
        /// It is based on a standard 960x544 pixels and will automatically adapt to the appropriate resolution 
        /// for the device used by calculating a relative scale between the standard and device resolutions.
        /// </summary>
        public void SetWidgetLayout(LayoutOrientation orientation)
        {
            switch (orientation)
            {
            case LayoutOrientation.Vertical:
                // Update layout properties as scene design width and height
                base.DesignWidth = 544.000000f;
                base.DesignHeight = 960.000000f;
                
                // Update all Anchor, Visibility, Size and Position properties corresponding to each widget
                // sceneBackgroundPanel
                sceneBackgroundPanel.SetPosition(0.000000f, 0.000000f);
                sceneBackgroundPanel.SetSize(544.000000f, 960.000000f);
                sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Left | Anchors.Right | Anchors.Bottom;
 
                sceneBackgroundPanel.Visible = true;

                // loadingText_
                loadingText_.SetPosition(498.000000f, 236.000000f);
                loadingText_.SetSize(214.000000f, 36.000000f);
                loadingText_.Anchors = Anchors.None;
 
                loadingText_.Visible = true;
                // loadingPanel_
                loadingPanel_.SetPosition(73.000000f, 24.000000f);
                loadingPanel_.SetSize(100.000000f, 100.000000f);
                loadingPanel_.Anchors = Anchors.None;
 
                loadingPanel_.Visible = true;
                break;

            default:
                // Update layout properties as scene design width and height
                base.DesignWidth = 960.000000f;
                base.DesignHeight = 544.000000f;
                
                // Update all Anchor, Visibility, Size and Position properties corresponding to each widget
                // sceneBackgroundPanel
                sceneBackgroundPanel.SetPosition(0.000000f, 0.000000f);
                sceneBackgroundPanel.SetSize(960.000000f, 544.000000f);
                sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Left | Anchors.Right | Anchors.Bottom;
 
                sceneBackgroundPanel.Visible = true;

                // loadingText_
                loadingText_.SetPosition(650.000000f, 498.000000f);
                loadingText_.SetSize(310.000000f, 38.000000f);
                // The label ends flush with the panel's right edge: 650 + 310 = 960 wide and 498 +
                // 38 = 536 high, within the 960x544 panel. The Right and Bottom anchors keep it in
                // that corner when the scene is rescaled.
                loadingText_.Anchors = Anchors.Right | Anchors.Bottom;
 
                loadingText_.Visible = true;
                // loadingPanel_
                loadingPanel_.SetPosition(0.000000f, 0.000000f);
                // In landscape this panel covers the whole design area, so its colour is the
                // visible background.
                loadingPanel_.SetSize(960.000000f, 544.000000f);
                loadingPanel_.Anchors = Anchors.None;
 
                loadingPanel_.Visible = true;
                break;
            }
 
            // Stored so the onShowing and onShown handlers can branch on the current layout.
            _currentLayoutOrientation = orientation;
}

        /// <summary>
        /// Called when the current language of the system has changed, to update the localized string of each widget.
        /// </summary>
        public void UpdateLanguage()
        {
                // This placeholder stays only until the first setTextLoadingPercent call
                // overwrites it.
                loadingText_.Text = "<<<<< Loading >>>>>";
                base.Title = "Loading Screen";
        }

        void onShowing(object sender, EventArgs e)
        {
            switch (_currentLayoutOrientation)
            {
            case LayoutOrientation.Vertical:
                break;

            default:
                break;
            }
}

        void onShown(object sender, EventArgs e)
        {
            switch (_currentLayoutOrientation)
            {
            case LayoutOrientation.Vertical:
                break;

            default:
                break;
            }
        }
        #region Scene initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public InitialiseLoadingScreen()
        {
            InitializeWidget();
            // The widgets are disposed as soon as the scene is hidden, so an instance must not be
            // shown again after that.
            this.Hidden+=cleanUp;
        }

        #endregion
        public void cleanUp(object sender, EventArgs e)
        {
            sceneBackgroundPanel.Dispose();
            loadingText_.Dispose();
            loadingPanel_.Dispose();
        }

        /// <summary>
        /// Each 20-point band adds one colon on each side. For example, 45 gives "--::: LOADING
        /// :::--". Values below 0 fall into the first band. Values of 100 and above show the same
        /// text as 80 to 99.
        /// </summary>
        public void setTextLoadingPercent(int percentage)
        {
            if(percentage<20)
            {
                loadingText_.Text="----: LOADING :----";
            }
            else if( percentage >= 20 && percentage < 40)
            {
                loadingText_.Text="---:: LOADING ::---";
            }
            else if( percentage >= 40 && percentage < 60)
            {
                loadingText_.Text="--::: LOADING :::--";
            }
            else if( percentage >= 60 && percentage < 80)
            {
                loadingText_.Text="-:::: LOADING ::::-";
            }
            else if( percentage >= 80 && percentage < 100)
            {
                loadingText_.Text="::::: LOADING :::::";
            }
            else if( percentage >= 100)
            {
                loadingText_.Text="::::: LOADING :::::";
            }
        }

        /// <summary>
        /// Alpha is always fixed at 1. The components use UIColor's 0 to 1 range, as the defaults
        /// do.
        /// </summary>
        public void setLoadingTextColour(float red, float green, float blue)
        {
            loadingText_.TextColor=new UIColor(red,green,blue,1.0f);
        }

        /// <summary>
        /// This changes loadingPanel_, not sceneBackgroundPanel. In landscape loadingPanel_ fills
        /// the screen, so this sets the colour that is seen.
        /// </summary>
        public void setBackgroundColour(float red, float green, float blue)
        {
            loadingPanel_.BackgroundColor=new UIColor(red,green,blue,1.0f);
        }
    }
}
