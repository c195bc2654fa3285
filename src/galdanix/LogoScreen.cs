/*
 * Builds a UI scene whose only widget is an opaque white panel covering the whole design area,
 * sized 960×544 by default or 544×960 when vertical. The constructor builds the horizontal layout
 * and subscribes cleanUp to the Hidden event, which disposes the panel once the scene is hidden.
 * FadeInComplete reports a flag that onFadeInStop sets only when its sender is a FadeInEffect.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.UI;


namespace galdanix
{
	
	public class LogoScreen : Scene
	{
		Panel sceneBackgroundPanel;
		
		private LayoutOrientation _currentLayoutOrientation;
		
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		private void InitializeWidget(LayoutOrientation orientation)
		{
			sceneBackgroundPanel = new Panel();
			sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			
			// sceneBackgroundPanel
			sceneBackgroundPanel.BackgroundColor = new UIColor(1f, 1f, 1f, 1f);
			
			// LogoScreen
			this.RootWidget.AddChildLast(sceneBackgroundPanel);
			
			SetWidgetLayout(orientation);
			
			UpdateLanguage();
		}
		
		/// <summary>
		/// Resizes the design area and the panel for the given orientation, anchoring the panel on
		/// all four sides; any orientation other than Vertical gets the landscape size. The choice
		/// is stored for onShowing and onShown.
		/// </summary>
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			switch (orientation)
			{
				case LayoutOrientation.Vertical:
					this.DesignWidth = 544;
					this.DesignHeight = 960;
					
					sceneBackgroundPanel.SetPosition(0, 0);
					sceneBackgroundPanel.SetSize(544, 960);
					sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right;
					sceneBackgroundPanel.Visible = true;
					break;
					
				default:
					this.DesignWidth = 960;
					this.DesignHeight = 544;
					
					sceneBackgroundPanel.SetPosition(0, 0);
					sceneBackgroundPanel.SetSize(960, 544);
					sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right;
					sceneBackgroundPanel.Visible = true;
					break;
			}
			_currentLayoutOrientation = orientation;
		}
		
		public void UpdateLanguage()
		{
		}
		
		private void onShowing(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{
				case LayoutOrientation.Vertical:
					break;
					
				default:
					break;
			}
		}
		
		private void onShown(object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation)
			{
				case LayoutOrientation.Vertical:
					break;
					
				default:
					break;
			}
		}
		
		public LogoScreen ()
		{
			InitializeWidget();
			
			// Hook into standard screen event
			this.Hidden += new EventHandler(cleanUp);
		}
		
		public void cleanUp(object sender, EventArgs e)
		{
			this.sceneBackgroundPanel.Dispose();
		}
		
		public void startFadeIn()
		{
		}

		private bool fadeInComplete_ = false;
		public bool FadeInComplete
		{
			get { return fadeInComplete_; }
		}
		
		private void onFadeInStop(object sender, EventArgs e)
		{
			// Stop events from any other sender type are ignored, and nothing here resets the flag
			// to false.
			if(sender is FadeInEffect)
			{
				fadeInComplete_ = true;
			}
		}
	}
}
