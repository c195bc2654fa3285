/*
 * State lives in comicScreen_ and endTimer_. The first call builds and shows the screen, later
 * calls act on touches, and a running countdown ends in the level selection.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

using aqua;

namespace galdanix
{
	// Drives the story comic: a panel per touch, then the level select
	public class StoryIntroUpdatePhase : Phase
	{
		private const float SCREEN_FADE_TIME = 1000.0f;
		private const double END_TIME = 1.0;
		
		private ComicStoryScreen comicScreen_ = null;
		private double endTimer_ = 0.0;
		
		public StoryIntroUpdatePhase()
		{
		}
		
		public override void cleanUp()
		{
		}
		
		public override PhaseState process()
		{
			if (comicScreen_ == null)
			{
				comicScreen_ = new ComicStoryScreen();
				UISystem.SetScene(comicScreen_);
				
				// The jump drive has just been installed: only the last panel is told
				if (UserData.Instance.HasJumpDrive)
					comicScreen_.PanelIndex = 6;
				
				comicScreen_.fadeInScreen(SCREEN_FADE_TIME);
				comicScreen_.showNextComicPanel();
				comicScreen_.showSkipText();
			}
			else if (endTimer_ > 0.0)
			{
				// The countdown uses the core clock's delta, and touches are ignored while it
				// runs.
				endTimer_ -= GameSystem.Instance.CoreClock.getDeltaTime();
				if (endTimer_ <= 0.0)
					GameSystem.Instance.changeState<LevelSelectionLoadState>();
			}
			else if (touched())
			{
				comicScreen_.fadeOutCurrentPanel();
				// The current panel fades out either way. PanelEnd decides whether another panel
				// is shown or the screen fades out and the countdown starts.
				if (comicScreen_.PanelEnd)
				{
					comicScreen_.hideSkipText();
					comicScreen_.fadeOutScreen(SCREEN_FADE_TIME);
					endTimer_ = END_TIME;
				}
				else
					comicScreen_.showNextComicPanel();
			}
			
			setState(PhaseState.COMPLETE);
			return getState();
		}
		
		private bool touched()
		{
			// Any touch in the Down state this frame counts; an empty touch list gives false.
			foreach (TouchData touch in PeripheralSystem.Instance.TouchData)
			{
				if (touch.Status == TouchStatus.Down)
					return true;
			}
			return false;
		}
	}
}
