/*
 * Carries HUD instructions as an aqua.Message built with the name "HudMessage": a sender sets icon
 * flags, credits-reward show and hide flags, HUD X and Z target positions, shake settings, a timer
 * value and text strings. Each property is a plain get and set over its backing field, with no
 * checks or side effects. No field has an initializer, so an unset flag reads false, an unset
 * float reads 0 and an unset string reads null, and a receiver cannot tell an unset value from an
 * explicit false or 0.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	public class HudMessage : aqua.Message
	{
		bool showInvincibleIcon_;
		bool showStealerIcon_;
		bool showRedBarrierPassIcon_;
		bool showGreenBarrierPassIcon_;
		bool showBlueBarrierPassIcon_;
		bool showYellowBarrierPassIcon_;
		
		bool showWarningIcon_;
		
		bool showCreditsReward_;
		bool showCreditsRewardWithEffect_;
		bool hideCreditsReward_;
		bool hideCreditsRewardWithEffect_;

		bool updateHudXPosition_;
		bool updateHudZPosition_;
		
		bool shakeHud_;
		
		/// <summary>
		/// Target positions are only stored here; UpdateHudXPosition and UpdateHudZPosition are
		/// separate fields, and nothing in this class ties a target to its flag.
		/// </summary>
		float hudXTargetPosition_;
		float hudZTargetPosition_;
		
		float timerValue_;
		/// <summary>
		/// ShakeMultiplier is likewise independent of ShakeHud; a multiplier set without the flag
		/// is still carried.
		/// </summary>
		float shakeMultiplier_;
		
		string creditsRewardText_;
		string warningText_;
		string helpInfoText_;
		string recordDistanceText_;
		string targetDistanceText_;
		
		public HudMessage () : base("HudMessage")
		{
		}
		
		public bool ShowInvincibleIcon {
			get { return showInvincibleIcon_; }
			set { showInvincibleIcon_ = value; }
		}
		
		public bool ShowStealerIcon {
			get { return showStealerIcon_; }
			set { showStealerIcon_ = value; }
		}
		
		public bool ShowRedBarrierPassIcon {
			get { return showRedBarrierPassIcon_; }
			set { showRedBarrierPassIcon_ = value; }
		}
		
		public bool ShowGreenBarrierPassIcon {
			get { return showGreenBarrierPassIcon_; }
			set { showGreenBarrierPassIcon_ = value; }
		}
		
		public bool ShowBlueBarrierPassIcon {
			get { return showBlueBarrierPassIcon_; }
			set { showBlueBarrierPassIcon_ = value; }
		}
		
		public bool ShowYellowBarrierPassIcon {
			get { return showYellowBarrierPassIcon_; }
			set { showYellowBarrierPassIcon_ = value; }
		}
		
		public bool ShowWarningIcon {
			get { return showWarningIcon_; }
			set { showWarningIcon_ = value; }
		}
		
		public bool ShowCreditsReward {
			get { return showCreditsReward_; }
			set { showCreditsReward_ = value; }
		}
		
		public bool ShowCreditsRewardWithEffect {
			get { return showCreditsRewardWithEffect_; }
			set { showCreditsRewardWithEffect_ = value; }
		}
		
		public bool HideCreditsReward {
			get { return hideCreditsReward_; }
			set { hideCreditsReward_ = value; }
		}
		
		public bool HideCreditsRewardWithEffect {
			get { return hideCreditsRewardWithEffect_; }
			set { hideCreditsRewardWithEffect_ = value; }
		}
		
		public bool UpdateHudXPosition {
			get { return updateHudXPosition_; }
			set { updateHudXPosition_ = value; }
		}
		
		public bool UpdateHudZPosition {
			get { return updateHudZPosition_; }
			set { updateHudZPosition_ = value; }
		}
		
		public bool ShakeHud {
			get { return shakeHud_; }
			set { shakeHud_ = value; }
		}
		
		public float HudXTargetPosition {
			get { return hudXTargetPosition_; }
			set { hudXTargetPosition_ = value; }
		}
		
		public float HudZTargetPosition {
			get { return hudZTargetPosition_; }
			set { hudZTargetPosition_ = value; }
		}
		
		public float TimerValue {
			get { return timerValue_; }
			set { timerValue_ = value; }
		}
		
		public float ShakeMultiplier {
			get { return shakeMultiplier_; }
			set { shakeMultiplier_ = value; }
		}
		
		public string CreditsRewardText {
			get { return creditsRewardText_; }
			set { creditsRewardText_ = value; }
		}
		
		public string WarningText {
			get { return warningText_; }
			set { warningText_ = value; }
		}
		
		public string HelpInfoText {
			get { return helpInfoText_; }
			set { helpInfoText_ = value; }
		}
		
		public string RecordDistanceText {
			get { return recordDistanceText_; }
			set { recordDistanceText_ = value; }
		}
		
		public string TargetDistanceText {
			get { return targetDistanceText_; }
			set { targetDistanceText_ = value; }
		}
	}
}
