/*
 * Builds and runs the in-game heads-up display scene. The constructor creates every label, image
 * and panel, lays them out through SetWidgetLayout, swaps in the game font, fills the upgrade
 * column from UserData and starts the speed and acceleration bars empty. Most widgets live inside
 * moveablePanel_, which game code can shift as one block, while the bars, their captions, the
 * survival texts, the mission strip and the reward text sit directly on RootWidget. Game code then
 * drives the screen only through the public setters and show/hide methods, several of which start
 * fade or slide effects, and the Hidden event disposes everything.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace galdanix
{
	// Hud is the main playing screen.
	public class Hud : Scene
	{
        //Positions and variables for the upgrades splash screen
        private const float UPGRADE_BG_START_Y_POSITION = 58.0f;
        /// <summary>
        /// Upgrade icons and level texts sit 18 units below their row background, so the first
        /// row's contents start at 58 + 18 = 76 while its background starts at 58.
        /// </summary>
        private const float UPGRADE_START_Y_POSITION = UPGRADE_BG_START_Y_POSITION + 18.0f;
        /// <summary>
        /// Vertical step between stacked upgrade rows. Row n, counted from 0, has its background at
        /// 58 + 27n and its contents at 76 + 27n; for example, row 2 puts the background at 112 and
        /// the icon and texts at 130.
        /// </summary>
        private const float UPGRADE_Y_OFFSET = 27.0f;

        /// <summary>
        /// Parameterless entry used by the constructor. It always asks for the horizontal layout,
        /// which SetWidgetLayout handles in its default (landscape) branch.
        /// </summary>
        private void InitializeWidget() 
        {
			// Because this always passes Horizontal, the portrait branch of SetWidgetLayout is
			// never reached through the constructor.
			this.InitializeWidget(Sce.PlayStation.HighLevel.UI.LayoutOrientation.Horizontal);
		}
		
		/// <summary>
		/// Initializes the widget.
		/// </summary>
		private void InitializeWidget(Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation) 
		{
	// Create all UI widgets, and add all children
	hudBg_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
	// Widgets are only created and named in this first block. Images, fonts and parent links are
	// assigned further down, so a new widget also needs entries there, in both SetWidgetLayout
	// branches, in the field list and in cleanUp.
	hudBg_.Name = "hudBg_";
	
	// Six identical row backgrounds for the upgrade column. showUpgradedItems reveals them in
	// order 1 to 6, one for each upgrade row that is actually used.
	upgradeBg1_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeBg1_.Name = "upgradeBg1_";
    upgradeBg2_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeBg2_.Name = "upgradeBg2_";
    upgradeBg3_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeBg3_.Name = "upgradeBg3_";
    upgradeBg4_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeBg4_.Name = "upgradeBg4_";
    upgradeBg5_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeBg5_.Name = "upgradeBg5_";
    upgradeBg6_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeBg6_.Name = "upgradeBg6_";
    
    // One icon for each of the five upgradeable stats, plus four coloured barrier-pass icons.
    // showUpgradedItems makes at most one of the four barrier-pass icons visible, chosen by
    // UserData.PermanentBarrierPass.
    upgradeBoostIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeBoostIcon_.Name = "upgradeBoostIcon_";
    upgradeDexterityIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeDexterityIcon_.Name = "upgradeDexterityIcon_";
    upgradeAccelerationIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeAccelerationIcon_.Name = "upgradeAccelerationIcon_";
    upgradeThiefShieldIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeThiefShieldIcon_.Name = "upgradeThiefShieldIcon_";
    upgradeDensityIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeDensityIcon_.Name = "upgradeDensityIcon_";
    upgradeRedBarrierPassIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeRedBarrierPassIcon_.Name = "upgradeRedBarrierPassIcon_";
    upgradeBlueBarrierPassIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeBlueBarrierPassIcon_.Name = "upgradeBlueBarrierPassIcon_";
    upgradeGreenBarrierPassIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeGreenBarrierPassIcon_.Name = "upgradeGreenBarrierPassIcon_";
    upgradeYellowBarrierPassIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    upgradeYellowBarrierPassIcon_.Name = "upgradeYellowBarrierPassIcon_";
    
    // Top-bar value labels. timeValueLabel_ is shared by setTime and setDistance, and
    // moneyValueLabel_ is written by setCredits.
    timeValueLabel_ = new Sce.PlayStation.HighLevel.UI.Label();
    timeValueLabel_.Name = "timeValueLabel_";
    moneyLabel_ = new Sce.PlayStation.HighLevel.UI.Label();
    moneyLabel_.Name = "moneyLabel_";
    moneyValueLabel_ = new Sce.PlayStation.HighLevel.UI.Label();
    moneyValueLabel_.Name = "moneyValueLabel_";
    
    // Background frame of the pickup box. showPickup turns it on together with one icon, and
    // hidePickupIcon turns it off again.
    pickupBg_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    pickupBg_.Name = "pickupBg_";
    
    // The six pickup icons occupy nearly the same spot inside pickupPanel_, so normally only one
    // should be visible at a time.
    pickupRedPassIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    pickupRedPassIcon_.Name = "pickupRedPassIcon_";
    pickupGreenPassIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    pickupGreenPassIcon_.Name = "pickupGreenPassIcon_";
    pickupYellowPassIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    pickupYellowPassIcon_.Name = "pickupYellowPassIcon_";
    pickupBluePassIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    pickupBluePassIcon_.Name = "pickupBluePassIcon_";
    pickupInvincibilityIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    pickupInvincibilityIcon_.Name = "pickupInvincibilityIcon_";
    pickupStealerIcon_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    pickupStealerIcon_.Name = "pickupStealerIcon_";
    
    // Countdown text for the active pickup. It becomes visible only through setPickupTime and is
    // hidden again by hidePickupIcon.
    pickupTimerValue_ = new Sce.PlayStation.HighLevel.UI.Label();
    pickupTimerValue_.Name = "pickupTimerValue_";
    pickupPanel_ = new Sce.PlayStation.HighLevel.UI.Panel();
    pickupPanel_.Name = "pickupPanel_";
    
    // Heading above timeValueLabel_. setTime sets it to "Time" and setDistance sets it to
    // "Distance", so it always names whichever value was written last.
    timeLable_ = new Sce.PlayStation.HighLevel.UI.Label();
    timeLable_.Name = "timeLable_";
    // Each stat has two labels: the LevelValue label shows the shop level as "Lv.N", and the
    // ExtraLevelValue label shows any bonus as "+N" in green.
    boostLevelValue_ = new Sce.PlayStation.HighLevel.UI.Label();
    boostLevelValue_.Name = "boostLevelValue_";
    dexterityLevelValue_ = new Sce.PlayStation.HighLevel.UI.Label();
    dexterityLevelValue_.Name = "dexterityLevelValue_";
    accelerationLevelValue_ = new Sce.PlayStation.HighLevel.UI.Label();
    accelerationLevelValue_.Name = "accelerationLevelValue_";
    thiefShieldLevelValue_ = new Sce.PlayStation.HighLevel.UI.Label();
    thiefShieldLevelValue_.Name = "thiefShieldLevelValue_";
    densityLevelValue_ = new Sce.PlayStation.HighLevel.UI.Label();
    densityLevelValue_.Name = "densityLevelValue_";
    boostExtraLevelValue_ = new Sce.PlayStation.HighLevel.UI.Label();
    boostExtraLevelValue_.Name = "boostExtraLevelValue_";
    dexterityExtraLevelValue_ = new Sce.PlayStation.HighLevel.UI.Label();
    dexterityExtraLevelValue_.Name = "dexterityExtraLevelValue_";
    accelerationExtraLevelValue_ = new Sce.PlayStation.HighLevel.UI.Label();
    accelerationExtraLevelValue_.Name = "accelerationExtraLevelValue_";
    thiefShieldExtraLevelValue_ = new Sce.PlayStation.HighLevel.UI.Label();
    thiefShieldExtraLevelValue_.Name = "thiefShieldExtraLevelValue_";
    densityExtraLevelValue_ = new Sce.PlayStation.HighLevel.UI.Label();
    densityExtraLevelValue_.Name = "densityExtraLevelValue_";
    
    // The warning triangle and its caption are always toggled together by showWarningIcon and
    // hideWarningIcon.
    warningImage_ = new Sce.PlayStation.HighLevel.UI.ImageBox();
    warningImage_.Name = "warningImage_";
    warningText_ = new Sce.PlayStation.HighLevel.UI.Label();
    warningText_.Name = "warningText_";
    
    // The pause button lives inside moveablePanel_, so it moves whenever setMoveablePanelPosition
    // shifts the panel.
    pauseButton_ = new Sce.PlayStation.HighLevel.UI.Button();
    pauseButton_.Name = "pauseButton_";
    // Container for the top bar, upgrade column, pickup box, warning and pause button. Moving its
    // transform moves all of them as a unit.
    moveablePanel_ = new Sce.PlayStation.HighLevel.UI.Panel();
    moveablePanel_.Name = "moveablePanel_";
    // Captions for the two vertical bars. The constructor rotates them a quarter turn so they run
    // alongside the bars.
    speedLabel_ = new Sce.PlayStation.HighLevel.UI.Label();
    speedLabel_.Name = "speedLabel_";
    accelerationLabel_ = new Sce.PlayStation.HighLevel.UI.Label();
    accelerationLabel_.Name = "accelerationLabel_";
    
    // Target and record labels form the survival readout. It is shown and hidden as a group of
    // four by showSurvivalInfo and hideSurvivalInfo.
    maxLabel_ = new Sce.PlayStation.HighLevel.UI.Label();
    maxLabel_.Name = "maxLabel_";
    targetText_ = new Sce.PlayStation.HighLevel.UI.Label();
    targetText_.Name = "targetText_";
    targetDistanceText_ = new Sce.PlayStation.HighLevel.UI.Label();
    targetDistanceText_.Name = "targetDistanceText_";
    recordText_ = new Sce.PlayStation.HighLevel.UI.Label();
    recordText_.Name = "recordText_";
    recordDistance_ = new Sce.PlayStation.HighLevel.UI.Label();
    recordDistance_.Name = "recordDistance_";

    // Each bar is a pair of plain coloured panels: a dark background kept at full height and a
    // bright fill whose Height encodes the value.
    accelerationBarBg_ = new Panel();
    accelerationBarBg_.Name = "accelerationBarBg_";
    accelerationBar_ = new Panel();
    accelerationBar_.Name = "accelerationBar_";
    speedBarBg_ = new Panel();
    speedBarBg_.Name = "speedBarBg_";
    speedBar_ = new Panel();
    speedBar_.Name = "speedBar_";
    
    // The mission texts become children of missionPanel_ below, so their positions are relative to
    // that strip.
    missionDescription_ = new Sce.PlayStation.HighLevel.UI.Label();
    missionDescription_.Name = "missionDescription_";
    missionTime_ = new Sce.PlayStation.HighLevel.UI.Label();
    missionTime_.Name = "missionTime_";
    missionPanel_ = new Sce.PlayStation.HighLevel.UI.Panel();
    missionPanel_.Name = "missionPanel_";
    
    // Large reward text shown over the centre of the screen by showCreditsRewardText.
    creditsRewardText_ = new Sce.PlayStation.HighLevel.UI.Label();
    creditsRewardText_.Name = "creditsRewardText_";

	
	// 
	// hudBg_
	// 
	hudBg_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/hudmaintopbar_notime.png");
	
	// 
	// upgradeBg1_
	// 
	upgradeBg1_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/upgradebackground_single.png");
	// AspectInside fits the image inside the widget's box without distorting it, so the narrow row
	// boxes keep the image's proportions.
	upgradeBg1_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	// 
	// upgradeBg2_
	// 
	upgradeBg2_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/upgradebackground_single.png");
	upgradeBg2_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	// 
	// upgradeBg3_
	// 
	upgradeBg3_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/upgradebackground_single.png");
	upgradeBg3_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	// 
	// upgradeBg4_
	// 
	upgradeBg4_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/upgradebackground_single.png");
	upgradeBg4_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	// 
	// upgradeBg5_
	// 
	upgradeBg5_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/upgradebackground_single.png");
	upgradeBg5_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	// 
	// upgradeBg6_
	// 
	upgradeBg6_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/upgradebackground_single.png");
	upgradeBg6_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	//
	// upgradeBoostIcon_
	//
	upgradeBoostIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/ugbooster.png");
	// Icons use the same aspect-preserving scaling, so in the landscape layout each image is
	// fitted into a 25 by 25 square.
	upgradeBoostIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	//
	// upgradeDexterityIcon_
	//
	upgradeDexterityIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/ugdexterity.png");
	upgradeDexterityIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	//
	// upgradeAccelerationIcon_
	//
	upgradeAccelerationIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/ugacceleration.png");
	upgradeAccelerationIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	//
	// upgradeThiefShieldIcon_
	//
	upgradeThiefShieldIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/ugshield.png");
	upgradeThiefShieldIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	//
	// upgradeDensityIcon_
	//
	upgradeDensityIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/ugdensity.png");
	upgradeDensityIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	//
	// upgradeRedBarrierPassIcon_
	//
	upgradeRedBarrierPassIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/ugbarrierpass_red.png");
	upgradeRedBarrierPassIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	//
	// upgradeBlueBarrierPassIcon_
	//
	upgradeBlueBarrierPassIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/ugbarrierpass.png");
	upgradeBlueBarrierPassIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	//
	// upgradeGreenBarrierPassIcon_
	//
	upgradeGreenBarrierPassIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/ugbarrierpass_green.png");
	upgradeGreenBarrierPassIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	//
	// upgradeYellowBarrierPassIcon_
	//
	upgradeYellowBarrierPassIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/ugbarrierpass_yellow.png");
	upgradeYellowBarrierPassIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	
	// 
	// timeValueLabel_
	// 
	timeValueLabel_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	// This system font applies only until the constructor replaces it with the 30-point game font.
	// The same happens to the other top-bar and pickup texts.
	timeValueLabel_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 30, Sce.PlayStation.Core.Imaging.FontStyle.Bold);
	timeValueLabel_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
	// Centre alignment keeps the value centred inside its 151-wide box in the landscape layout as
	// the number of digits changes.
	timeValueLabel_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
	// 
	// moneyLabel_
	// 
	moneyLabel_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	// Replaced in the constructor by the shared 14-point game font.
	moneyLabel_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 16, Sce.PlayStation.Core.Imaging.FontStyle.Bold);
	moneyLabel_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
	moneyLabel_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
	// 
	// moneyValueLabel_
	// 
	moneyValueLabel_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	moneyValueLabel_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 30, Sce.PlayStation.Core.Imaging.FontStyle.Bold);
	moneyValueLabel_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
	moneyValueLabel_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
	
	// 
	// pickupBg_
	// 
	pickupBg_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/pickupbackground_bluestroke.png");
	// The pickup frame also scales with AspectInside. Its image is swapped between blue and red
	// variants by showBlueHud and showRedHud.
	pickupBg_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	
	// 
	// pickupRedPassIcon_
	// 
	pickupRedPassIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/iconredbarrierpass.png");
	pickupRedPassIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	// 
	// pickupGreenPassIcon_
	// 
	pickupGreenPassIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/icongreenbarrierpass.png");
	pickupGreenPassIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	// 
	// pickupYellowPassIcon_
	// 
	pickupYellowPassIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/iconyellowbarrierpass.png");
	pickupYellowPassIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	// 
	// pickupBluePassIcon_
	// 
	pickupBluePassIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/iconbluebarrierpass.png");
	pickupBluePassIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	// 
	// pickupInvincibilityIcon_
	// 
	pickupInvincibilityIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/iconshield.png");
	pickupInvincibilityIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	// 
	// pickupStealerIcon_
	// 
	pickupStealerIcon_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/iconstealer.png");
	pickupStealerIcon_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.AspectInside;
	
	// 
	// pickupTimerValue_
	// 
	pickupTimerValue_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	// Replaced in the constructor by a 13-point game font of the same size.
	pickupTimerValue_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 13, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	pickupTimerValue_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
	pickupTimerValue_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
	// 
	// pickupPanel_
	// 
	pickupPanel_.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.6f, 0.6f, 0.6f, 0.0f);
	// Clipping cuts off anything outside the panel's bounds. In the landscape layout pickupBg_
	// starts at y = -25 inside the panel, so its top 25 units are not drawn.
	pickupPanel_.Clip = true;
	
	// Children added later are drawn over earlier ones, so the frame is added first and the icons
	// and timer appear on top of it.
	pickupPanel_.AddChildLast(pickupBg_);
	pickupPanel_.AddChildLast(pickupRedPassIcon_);
	pickupPanel_.AddChildLast(pickupGreenPassIcon_);
	pickupPanel_.AddChildLast(pickupYellowPassIcon_);
	pickupPanel_.AddChildLast(pickupBluePassIcon_);
	pickupPanel_.AddChildLast(pickupInvincibilityIcon_);
	pickupPanel_.AddChildLast(pickupStealerIcon_);
	pickupPanel_.AddChildLast(pickupTimerValue_);
	
	// 
	// timeLable_
	// 
	timeLable_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	timeLable_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 16, Sce.PlayStation.Core.Imaging.FontStyle.Bold);
	timeLable_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
	timeLable_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
	// 
	// boostLevelValue_
	// 
	boostLevelValue_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	// The 14-point system font is replaced in the constructor by the shared 14-point game font
	// object. Right alignment pushes "Lv.N" against the icon column that starts at x = 910.
	boostLevelValue_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 14, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	boostLevelValue_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
	boostLevelValue_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	boostLevelValue_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
	// A dark shadow offset one unit right and down keeps the white text readable over the light
	// row background.
	boostLevelValue_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(43.0f / 255.0f, 43.0f / 255.0f, 43.0f / 255.0f, 1.0f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// dexterityLevelValue_
	// 
	dexterityLevelValue_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	dexterityLevelValue_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 14, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	dexterityLevelValue_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
	dexterityLevelValue_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	dexterityLevelValue_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
	dexterityLevelValue_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(43.0f / 255.0f, 43.0f / 255.0f, 43.0f / 255.0f, 1.0f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// accelerationLevelValue_
	// 
	accelerationLevelValue_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	accelerationLevelValue_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 14, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	accelerationLevelValue_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
	accelerationLevelValue_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	accelerationLevelValue_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
	accelerationLevelValue_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(43.0f / 255.0f, 43.0f / 255.0f, 43.0f / 255.0f, 1.0f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// thiefShieldLevelValue_
	// 
	thiefShieldLevelValue_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	thiefShieldLevelValue_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 14, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	thiefShieldLevelValue_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
	thiefShieldLevelValue_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	thiefShieldLevelValue_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
	thiefShieldLevelValue_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(43.0f / 255.0f, 43.0f / 255.0f, 43.0f / 255.0f, 1.0f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// densityLevelValue_
	// 
	densityLevelValue_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	densityLevelValue_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 14, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	densityLevelValue_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
	densityLevelValue_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	densityLevelValue_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
	densityLevelValue_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(43.0f / 255.0f, 43.0f / 255.0f, 43.0f / 255.0f, 1.0f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// boostExtraLevelValue_
	// 
	boostExtraLevelValue_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(146.0f / 255.0f, 212.0f / 255.0f, 57.0f / 255.0f, 1.0f);
	// A green text colour sets the bonus level apart from the white shop level beside it.
	// Otherwise the label shares the shop-level label's trimming, alignment and shadow settings.
	boostExtraLevelValue_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 14, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	boostExtraLevelValue_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
	boostExtraLevelValue_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	boostExtraLevelValue_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
	boostExtraLevelValue_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(43.0f / 255.0f, 43.0f / 255.0f, 43.0f / 255.0f, 1.0f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// dexterityExtraLevelValue_
	// 
	dexterityExtraLevelValue_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(146.0f / 255.0f, 212.0f / 255.0f, 57.0f / 255.0f, 1.0f);
	dexterityExtraLevelValue_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 14, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	dexterityExtraLevelValue_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
	dexterityExtraLevelValue_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	dexterityExtraLevelValue_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
	dexterityExtraLevelValue_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(43.0f / 255.0f, 43.0f / 255.0f, 43.0f / 255.0f, 1.0f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// accelerationExtraLevelValue_
	// 
	accelerationExtraLevelValue_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(146.0f / 255.0f, 212.0f / 255.0f, 57.0f / 255.0f, 1.0f);
	accelerationExtraLevelValue_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 14, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	accelerationExtraLevelValue_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
	accelerationExtraLevelValue_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	accelerationExtraLevelValue_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
	accelerationExtraLevelValue_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(43.0f / 255.0f, 43.0f / 255.0f, 43.0f / 255.0f, 1.0f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// thiefShieldExtraLevelValue_
	// 
	thiefShieldExtraLevelValue_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(146.0f / 255.0f, 212.0f / 255.0f, 57.0f / 255.0f, 1.0f);
	thiefShieldExtraLevelValue_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 14, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	thiefShieldExtraLevelValue_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
	thiefShieldExtraLevelValue_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	thiefShieldExtraLevelValue_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
	thiefShieldExtraLevelValue_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(43.0f / 255.0f, 43.0f / 255.0f, 43.0f / 255.0f, 1.0f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// densityExtraLevelValue_
	// 
	densityExtraLevelValue_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(146.0f / 255.0f, 212.0f / 255.0f, 57.0f / 255.0f, 1.0f);
	densityExtraLevelValue_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 14, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	densityExtraLevelValue_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
	densityExtraLevelValue_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	densityExtraLevelValue_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
	densityExtraLevelValue_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(43.0f / 255.0f, 43.0f / 255.0f, 43.0f / 255.0f, 1.0f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};

	
	// 
	// warningImage_
	// 
	warningImage_.Image = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/hud/warning_triangle.png");
	// Stretch fills the whole box regardless of the image's proportions; the landscape box is 256
	// by 256.
	warningImage_.ImageScaleType = Sce.PlayStation.HighLevel.UI.ImageScaleType.Stretch;
	// 
	// warningText_
	// 
	warningText_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(224.0f / 255.0f, 0.0f, 0.0f, 1.0f);
	warningText_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 28, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	warningText_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.Word;
	warningText_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	warningText_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
	
	// 
	// pauseButton_
	// 
	pauseButton_.IconImage = null;
	pauseButton_.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Custom;
	// The pressed state swaps to a second 64x64 image. Because the nine-patch margin is zero on
	// every side, the whole image scales as one piece.
	pauseButton_.CustomImage = new Sce.PlayStation.HighLevel.UI.CustomButtonImageSettings()
	{
		BackgroundNormalImage = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/pause_screen/pause_blue_64x64.png"),
		BackgroundPressedImage = new Sce.PlayStation.HighLevel.UI.ImageAsset("/Application/assets/pause_screen/pause_red_64x64.png"),
		BackgroundDisabledImage = null,
		BackgroundNinePatchMargin = new Sce.PlayStation.HighLevel.UI.NinePatchMargin(0, 0, 0, 0),
	};
	// 
	// moveablePanel_
	// 
	moveablePanel_.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.6f, 0.6f, 0.6f, 0.0f);
	// Clipping limits children to the panel's 960x544 landscape box. hudBg_ is laid out at (-35,
	// -99) with size 1028x541, so the parts that overhang the screen edges are cut off.
	moveablePanel_.Clip = true;
	
	// Added first, so the top-bar image is drawn beneath every other widget in the panel.
	moveablePanel_.AddChildLast(hudBg_);
	
	// Backgrounds come before the icons and level labels so that those draw on top of their rows.
	moveablePanel_.AddChildLast(upgradeBg1_);
	moveablePanel_.AddChildLast(upgradeBg2_);
	moveablePanel_.AddChildLast(upgradeBg3_);
	moveablePanel_.AddChildLast(upgradeBg4_);
	moveablePanel_.AddChildLast(upgradeBg5_);
	moveablePanel_.AddChildLast(upgradeBg6_);
	
	moveablePanel_.AddChildLast(upgradeBoostIcon_);
	moveablePanel_.AddChildLast(upgradeDexterityIcon_);
	moveablePanel_.AddChildLast(upgradeAccelerationIcon_);
	moveablePanel_.AddChildLast(upgradeThiefShieldIcon_);
	moveablePanel_.AddChildLast(upgradeDensityIcon_);
	moveablePanel_.AddChildLast(upgradeRedBarrierPassIcon_);
	moveablePanel_.AddChildLast(upgradeBlueBarrierPassIcon_);
	moveablePanel_.AddChildLast(upgradeGreenBarrierPassIcon_);
	moveablePanel_.AddChildLast(upgradeYellowBarrierPassIcon_);
	
	moveablePanel_.AddChildLast(timeValueLabel_);
	moveablePanel_.AddChildLast(moneyLabel_);
	moveablePanel_.AddChildLast(moneyValueLabel_);
	
	// Nesting the pickup panel here makes the pickup box move along with moveablePanel_.
	moveablePanel_.AddChildLast(pickupPanel_);
	
	moveablePanel_.AddChildLast(timeLable_);
	moveablePanel_.AddChildLast(boostLevelValue_);
	moveablePanel_.AddChildLast(dexterityLevelValue_);
	moveablePanel_.AddChildLast(accelerationLevelValue_);
	moveablePanel_.AddChildLast(thiefShieldLevelValue_);
	moveablePanel_.AddChildLast(densityLevelValue_);
	moveablePanel_.AddChildLast(boostExtraLevelValue_);
	moveablePanel_.AddChildLast(dexterityExtraLevelValue_);
	moveablePanel_.AddChildLast(accelerationExtraLevelValue_);
	moveablePanel_.AddChildLast(thiefShieldExtraLevelValue_);
	moveablePanel_.AddChildLast(densityExtraLevelValue_);
	
	moveablePanel_.AddChildLast(warningImage_);
	moveablePanel_.AddChildLast(warningText_);
	
	// The pause button is added last, so it draws above everything else in the panel.
	moveablePanel_.AddChildLast(pauseButton_);
	// 
	// speedLabel_
	// 
	speedLabel_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	// The 11-point system font is replaced in the constructor by the shared 14-point game font.
	speedLabel_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 11, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	speedLabel_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
	// A mostly opaque black shadow, offset one unit, keeps the small caption readable over the
	// game view behind it.
	speedLabel_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(0.0f, 0.0f, 0.0f, 0.8f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// accelerationLabel_
	// 
	accelerationLabel_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	accelerationLabel_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 11, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	accelerationLabel_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
	accelerationLabel_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(0.0f, 0.0f, 0.0f, 0.8f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	
	// 
	// maxLabel_
	// 
	maxLabel_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	maxLabel_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 11, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	maxLabel_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
	// maxLabel_ also gets the shared 14-point font in the constructor. The landscape layout leaves
	// it hidden.
	maxLabel_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
	maxLabel_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(0.0f, 0.0f, 0.0f, 0.8f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// targetText_
	// 
	targetText_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	targetText_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 15, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	// EllipsisWord cuts text that does not fit at a word boundary and marks the cut with an
	// ellipsis.
	targetText_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.EllipsisWord;
	targetText_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	targetText_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
	targetText_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(0.0f, 0.0f, 0.0f, 0.8f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// targetDistanceText_
	// 
	targetDistanceText_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(107.0f / 255.0f, 245.0f / 255.0f, 59.0f / 255.0f, 1.0f);
	// Distance values use green text with a dark green shadow to set them apart from their white
	// headings.
	targetDistanceText_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 15, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	targetDistanceText_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.EllipsisWord;
	targetDistanceText_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	targetDistanceText_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(34.0f / 255.0f, 76.0f / 255.0f, 19.0f / 255.0f, 229.0f / 255.0f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// recordText_
	// 
	recordText_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	recordText_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 15, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	recordText_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.EllipsisWord;
	recordText_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	recordText_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Right;
	recordText_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(0.0f, 0.0f, 0.0f, 0.8f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// recordDistance_
	// 
	recordDistance_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(107.0f / 255.0f, 245.0f / 255.0f, 59.0f / 255.0f, 1.0f);
	recordDistance_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 15, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	recordDistance_.TextTrimming = Sce.PlayStation.HighLevel.UI.TextTrimming.EllipsisWord;
	recordDistance_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Word;
	recordDistance_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(34.0f / 255.0f, 76.0f / 255.0f, 19.0f / 255.0f, 229.0f / 255.0f),
		HorizontalOffset = 1.0f,
		VerticalOffset = 1.0f,
	};
	// 
	// accelerationBarBg_
	// 
	accelerationBarBg_.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(39.0f / 255.0f, 47.0f / 255.0f, 12.0f / 255.0f, 242.0f / 255.0f);
	// The background panels are darker and the fill panels brighter. The background stays at full
	// height behind the fill, showing how much of the bar is still empty.
	accelerationBarBg_.Clip = true;
	// 
	// accelerationBar_
	// 
	accelerationBar_.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(181.0f / 255.0f, 219.0f / 255.0f, 55.0f / 255.0f, 229.0f / 255.0f);
	accelerationBar_.Clip = true;
	// 
	// speedBarBg_
	// 
	speedBarBg_.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(26.0f / 255.0f, 39.0f / 255.0f, 47.0f / 255.0f, 242.0f / 255.0f);
	speedBarBg_.Clip = true;
	// 
	// speedBar_
	// 
	speedBar_.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(59.0f / 255.0f, 171.0f / 255.0f, 245.0f / 255.0f, 229.0f / 255.0f);
	speedBar_.Clip = true;
	
	// 
	// missionDescription_
	// 
	missionDescription_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 1.0f);
	missionDescription_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 24, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	missionDescription_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
	missionDescription_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
	// 
	// missionTime_
	// 
	missionTime_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(110.0f / 255.0f, 193.0f / 255.0f, 32.0f / 255.0f, 1.0f);
	missionTime_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 28, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	missionTime_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
	missionTime_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
	// 
	// missionPanel_
	// 
	missionPanel_.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor(0.0f, 0.0f, 0.0f, 0.8f);
	missionPanel_.Clip = true;
	
	// As children of the strip, the description and time are positioned inside it and cut off at
	// its clipped edges.
	missionPanel_.AddChildLast(missionDescription_);
	missionPanel_.AddChildLast(missionTime_);
	
	// 
	// creditsRewardText_
	// 
	creditsRewardText_.TextColor = new Sce.PlayStation.HighLevel.UI.UIColor(1.0f, 1.0f, 1.0f, 191.0f/255.0f);
	creditsRewardText_.Font = new Sce.PlayStation.HighLevel.UI.UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
	creditsRewardText_.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
	creditsRewardText_.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
	creditsRewardText_.TextShadow = new Sce.PlayStation.HighLevel.UI.TextShadowSettings()
	{
		Color = new Sce.PlayStation.HighLevel.UI.UIColor(0.0f, 0.0f, 0.0f, 165.0f / 255.0f),
		HorizontalOffset = 2.0f,
		VerticalOffset = 2.0f,
	};
	
	// Only moveablePanel_ follows setMoveablePanelPosition. The widgets added after it draw above
	// it and stay fixed on screen.
	RootWidget.AddChildLast(moveablePanel_);
	RootWidget.AddChildLast(speedLabel_);
	RootWidget.AddChildLast(accelerationLabel_);
	RootWidget.AddChildLast(maxLabel_);
	RootWidget.AddChildLast(targetText_);
	RootWidget.AddChildLast(targetDistanceText_);
	RootWidget.AddChildLast(recordText_);
	RootWidget.AddChildLast(recordDistance_);
	RootWidget.AddChildLast(accelerationBarBg_);
	RootWidget.AddChildLast(accelerationBar_);
	RootWidget.AddChildLast(speedBarBg_);
	RootWidget.AddChildLast(speedBar_);
	// The mission strip and reward text are added last among the root widgets, so they draw over
	// the bars and the HUD panel.
	RootWidget.AddChildLast(missionPanel_);
	RootWidget.AddChildLast(creditsRewardText_);
	
	// Call SetWidgetLayout() function to apply initial layout customization.
	SetWidgetLayout(orientation);
	
	// Apply current language to widget text.
	UpdateLanguage();
}

/// <summary>
/// Set the layout customization based on layout orientation
/// </summary>
/// <param name="orientation">
/// orientation="Orientation of Layout.Vertical/Horizontal"
/// </param>
public void SetWidgetLayout(Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation) 
{
	// Only Vertical selects the portrait branch; Horizontal and any other value fall through to
	// the landscape default.
	switch(orientation) {
	case Sce.PlayStation.HighLevel.UI.LayoutOrientation.Vertical:
		// Portrait design area of 544x960. This branch gives every widget a fixed box and makes
		// each one visible.
		this.DesignWidth = 544;
		this.DesignHeight = 960;
		hudBg_.SetPosition(12.00f, 0.00f );
		hudBg_.SetSize(200.00f, 200.00f );
		hudBg_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		hudBg_.Visible = true;
		
		upgradeBg1_.SetPosition(904f, 77f );
		upgradeBg1_.SetSize(200.00f, 200.00f );
		upgradeBg1_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeBg1_.Visible = true;
		upgradeBg2_.SetPosition(904f, 77f );
		upgradeBg2_.SetSize(200.00f, 200.00f );
		upgradeBg2_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeBg2_.Visible = true;
		upgradeBg3_.SetPosition(904f, 77f );
		upgradeBg3_.SetSize(200.00f, 200.00f );
		upgradeBg3_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeBg3_.Visible = true;
		upgradeBg4_.SetPosition(904f, 77f );
		upgradeBg4_.SetSize(200.00f, 200.00f );
		upgradeBg4_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeBg4_.Visible = true;
		upgradeBg5_.SetPosition(904f, 77f );
		upgradeBg5_.SetSize(200.00f, 200.00f );
		upgradeBg5_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeBg5_.Visible = true;
		upgradeBg6_.SetPosition(904f, 77f );
		upgradeBg6_.SetSize(200.00f, 200.00f );
		upgradeBg6_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeBg6_.Visible = true;
		
		upgradeBoostIcon_.SetPosition(907.00f, 80.00f );
		upgradeBoostIcon_.SetSize(200.00f, 200.00f );
		upgradeBoostIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeBoostIcon_.Visible = true;
		upgradeDexterityIcon_.SetPosition(908.00f, 146.00f );
		upgradeDexterityIcon_.SetSize(200.00f, 200.00f );
		upgradeDexterityIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeDexterityIcon_.Visible = true;
		upgradeAccelerationIcon_.SetPosition(908.00f, 113.00f );
		upgradeAccelerationIcon_.SetSize(200.00f, 200.00f );
		upgradeAccelerationIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeAccelerationIcon_.Visible = true;
		upgradeThiefShieldIcon_.SetPosition(908.00f, 178.00f );
		upgradeThiefShieldIcon_.SetSize(200.00f, 200.00f );
		upgradeThiefShieldIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeThiefShieldIcon_.Visible = true;
		upgradeDensityIcon_.SetPosition(910.00f, 188.00f );
		upgradeDensityIcon_.SetSize(200.00f, 200.00f );
		upgradeDensityIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeDensityIcon_.Visible = true;
		upgradeRedBarrierPassIcon_.SetPosition(908.00f, 211.00f );
		upgradeRedBarrierPassIcon_.SetSize(200.00f, 200.00f );
		upgradeRedBarrierPassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeRedBarrierPassIcon_.Visible = true;
		upgradeBlueBarrierPassIcon_.SetPosition(908.00f, 211.00f );
		upgradeBlueBarrierPassIcon_.SetSize(200.00f, 200.00f );
		upgradeBlueBarrierPassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeBlueBarrierPassIcon_.Visible = true;
		upgradeGreenBarrierPassIcon_.SetPosition(908.00f, 211.00f );
		upgradeGreenBarrierPassIcon_.SetSize(200.00f, 200.00f );
		upgradeGreenBarrierPassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeGreenBarrierPassIcon_.Visible = true;
		upgradeYellowBarrierPassIcon_.SetPosition(908.00f, 211.00f );
		upgradeYellowBarrierPassIcon_.SetSize(200.00f, 200.00f );
		upgradeYellowBarrierPassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeYellowBarrierPassIcon_.Visible = true;
		
		timeValueLabel_.SetPosition(460.00f, 0.00f );
		timeValueLabel_.SetSize(214.00f, 36.00f );
		timeValueLabel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		timeValueLabel_.Visible = true;
		moneyLabel_.SetPosition(387.00f, 84.00f );
		moneyLabel_.SetSize(214.00f, 36.00f );
		moneyLabel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		moneyLabel_.Visible = true;
		moneyValueLabel_.SetPosition(126.00f, 4.00f );
		moneyValueLabel_.SetSize(214.00f, 36.00f );
		moneyValueLabel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		moneyValueLabel_.Visible = true;
		
		pickupBg_.SetPosition(23.00f, 79.00f );
		pickupBg_.SetSize(200.00f, 200.00f );
		pickupBg_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupBg_.Visible = true;
		pickupRedPassIcon_.SetPosition(25.00f, 84.00f );
		pickupRedPassIcon_.SetSize(200.00f, 200.00f );
		pickupRedPassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupRedPassIcon_.Visible = true;
		pickupGreenPassIcon_.SetPosition(26.00f, 82.00f );
		pickupGreenPassIcon_.SetSize(200.00f, 200.00f );
		pickupGreenPassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupGreenPassIcon_.Visible = true;
		pickupYellowPassIcon_.SetPosition(26.00f, 82.00f );
		pickupYellowPassIcon_.SetSize(200.00f, 200.00f );
		pickupYellowPassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupYellowPassIcon_.Visible = true;
		pickupBluePassIcon_.SetPosition(26.00f, 82.00f );
		pickupBluePassIcon_.SetSize(200.00f, 200.00f );
		pickupBluePassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupBluePassIcon_.Visible = true;
		pickupInvincibilityIcon_.SetPosition(26.00f, 84.00f );
		pickupInvincibilityIcon_.SetSize(200.00f, 200.00f );
		pickupInvincibilityIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupInvincibilityIcon_.Visible = true;
		pickupStealerIcon_.SetPosition(27.00f, 85.00f );
		pickupStealerIcon_.SetSize(200.00f, 200.00f );
		pickupStealerIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupStealerIcon_.Visible = true;
		pickupTimerValue_.SetPosition(94.00f, 242.00f );
		pickupTimerValue_.SetSize(214.00f, 36.00f );
		pickupTimerValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupTimerValue_.Visible = true;
		pickupPanel_.SetPosition(87.00f, 101.00f );
		pickupPanel_.SetSize(100.00f, 100.00f );
		pickupPanel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupPanel_.Visible = true;
		
		timeLable_.SetPosition(387.00f, 84.00f );
		timeLable_.SetSize(214.00f, 36.00f );
		timeLable_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		timeLable_.Visible = true;
		boostLevelValue_.SetPosition(606.00f, 84.00f );
		boostLevelValue_.SetSize(214.00f, 36.00f );
		boostLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		boostLevelValue_.Visible = true;
		dexterityLevelValue_.SetPosition(606.00f, 84.00f );
		dexterityLevelValue_.SetSize(214.00f, 36.00f );
		dexterityLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		dexterityLevelValue_.Visible = true;
		accelerationLevelValue_.SetPosition(606.00f, 84.00f );
		accelerationLevelValue_.SetSize(214.00f, 36.00f );
		accelerationLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		accelerationLevelValue_.Visible = true;
		thiefShieldLevelValue_.SetPosition(606.00f, 84.00f );
		thiefShieldLevelValue_.SetSize(214.00f, 36.00f );
		thiefShieldLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		thiefShieldLevelValue_.Visible = true;
		densityLevelValue_.SetPosition(606.00f, 84.00f );
		densityLevelValue_.SetSize(214.00f, 36.00f );
		densityLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		densityLevelValue_.Visible = true;
		boostExtraLevelValue_.SetPosition(606.00f, 84.00f );
		boostExtraLevelValue_.SetSize(214.00f, 36.00f );
		boostExtraLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		boostExtraLevelValue_.Visible = true;
		dexterityExtraLevelValue_.SetPosition(606.00f, 84.00f );
		dexterityExtraLevelValue_.SetSize(214.00f, 36.00f );
		dexterityExtraLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		dexterityExtraLevelValue_.Visible = true;
		accelerationExtraLevelValue_.SetPosition(606.00f, 84.00f );
		accelerationExtraLevelValue_.SetSize(214.00f, 36.00f );
		accelerationExtraLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		accelerationExtraLevelValue_.Visible = true;
		thiefShieldExtraLevelValue_.SetPosition(606.00f, 84.00f );
		thiefShieldExtraLevelValue_.SetSize(214.00f, 36.00f );
		thiefShieldExtraLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		thiefShieldExtraLevelValue_.Visible = true;
		densityExtraLevelValue_.SetPosition(606.00f, 84.00f );
		densityExtraLevelValue_.SetSize(214.00f, 36.00f );
		densityExtraLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		densityExtraLevelValue_.Visible = true;
		
		warningImage_.SetPosition(337.00f, 130.00f );
		warningImage_.SetSize(200.00f, 200.00f );
		warningImage_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		warningImage_.Visible = true;
		warningText_.SetPosition(373.00f, 364.00f );
		warningText_.SetSize(214.00f, 36.00f );
		warningText_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		warningText_.Visible = true;
		
		pauseButton_.SetPosition(-166.00f, 364.00f );
		pauseButton_.SetSize(214.00f, 56.00f );
		pauseButton_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pauseButton_.Visible = true;
		
		moveablePanel_.SetPosition(0.00f, 0.00f );
		moveablePanel_.SetSize(100.00f, 100.00f );
		moveablePanel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		moveablePanel_.Visible = true;
		speedLabel_.SetPosition(706.00f, 455.00f );
		speedLabel_.SetSize(214.00f, 36.00f );
		speedLabel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		speedLabel_.Visible = true;
		accelerationLabel_.SetPosition(706.00f, 455.00f );
		accelerationLabel_.SetSize(214.00f, 36.00f );
		accelerationLabel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		accelerationLabel_.Visible = true;
		maxLabel_.SetPosition(706.00f, 455.00f );
		maxLabel_.SetSize(214.00f, 36.00f );
		maxLabel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		maxLabel_.Visible = true;
		targetText_.SetPosition(370.00f, 412.00f );
		targetText_.SetSize(214.00f, 36.00f );
		targetText_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		targetText_.Visible = true;
		targetDistanceText_.SetPosition(370.00f, 412.00f );
		targetDistanceText_.SetSize(214.00f, 36.00f );
		targetDistanceText_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		targetDistanceText_.Visible = true;
		recordText_.SetPosition(370.00f, 412.00f );
		recordText_.SetSize(214.00f, 36.00f );
		recordText_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		recordText_.Visible = true;
		recordDistance_.SetPosition(370.00f, 412.00f );
		recordDistance_.SetSize(214.00f, 36.00f );
		recordDistance_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		recordDistance_.Visible = true;
		accelerationBarBg_.SetPosition(851.00f, 444.00f);
		accelerationBarBg_.SetSize(100.00f, 100.00f);
		accelerationBarBg_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		accelerationBarBg_.Visible = true;
		accelerationBar_.SetPosition(851.00f, 444.00f);
		accelerationBar_.SetSize(100.00f, 100.00f);
		accelerationBar_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		accelerationBar_.Visible = true;
		speedBarBg_.SetPosition(851.00f, 444.00f);
		speedBarBg_.SetSize(100.00f, 100.00f);
		speedBarBg_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		speedBarBg_.Visible = true;
		speedBar_.SetPosition(851.00f, 444.00f);
		speedBar_.SetSize(100.00f, 100.00f);
		speedBar_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		speedBar_.Visible = true;
		
		missionDescription_.SetPosition(370.00f, 217.00f  );
		missionDescription_.SetSize(214.00f, 36.00f);
		missionDescription_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		missionDescription_.Visible = true;
		missionTime_.SetPosition(378.00f, 304.00f  );
		missionTime_.SetSize(214.00f, 36.00f);
		missionTime_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		missionTime_.Visible = true;
		missionPanel_.SetPosition(387.00f, 251.00f  );
		missionPanel_.SetSize(100.00f, 100.00f);
		missionPanel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		missionPanel_.Visible = true;
		
		creditsRewardText_.SetPosition(378.00f, 309.00f );
		creditsRewardText_.SetSize(214.00f, 36.00f );
		creditsRewardText_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		creditsRewardText_.Visible = true;
		break;
	default:
		// Landscape design area of 960x544. This is the branch the constructor uses, and every
		// position below is in these coordinates.
		this.DesignWidth = 960;
		this.DesignHeight = 544;
		// The top-bar image deliberately extends past the panel on all sides, and moveablePanel_'s
		// clipping trims it to the screen.
		hudBg_.SetPosition(-35.00f, -99.00f );
		hudBg_.SetSize(1028.00f, 541.00f );
		hudBg_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		hudBg_.Visible = true;
		
		// Rows start 27 apart from y = 58 (58, 85, 112, 139, 166, 193), each 58 wide and 60 tall
		// at x = 893. All start hidden. showUpgradedItems later keeps X, overwrites Y with the
		// slot position and reveals only the rows it fills.
		upgradeBg1_.SetPosition(893f, UPGRADE_BG_START_Y_POSITION );
		upgradeBg1_.SetSize(UPGRADE_BG_START_Y_POSITION, 60f );
		upgradeBg1_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		// Hidden until setBgImagePosition assigns this background to a used upgrade row.
		upgradeBg1_.Visible = false;
		upgradeBg2_.SetPosition(893f, 85f );
		upgradeBg2_.SetSize(UPGRADE_BG_START_Y_POSITION, 60f );
		upgradeBg2_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeBg2_.Visible = false;
		upgradeBg3_.SetPosition(893f, 112f );
		upgradeBg3_.SetSize(UPGRADE_BG_START_Y_POSITION, 60f );
		upgradeBg3_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeBg3_.Visible = false;
		upgradeBg4_.SetPosition(893f, 139f );
		upgradeBg4_.SetSize(UPGRADE_BG_START_Y_POSITION, 60f );
		upgradeBg4_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeBg4_.Visible = false;
		upgradeBg5_.SetPosition(893f, 166f );
		upgradeBg5_.SetSize(UPGRADE_BG_START_Y_POSITION, 60f );
		upgradeBg5_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeBg5_.Visible = false;
		upgradeBg6_.SetPosition(893f, 193f );
		upgradeBg6_.SetSize(UPGRADE_BG_START_Y_POSITION, 60f );
		upgradeBg6_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeBg6_.Visible = false;

		// Icon X values near 910 are kept by showUpgradedItems, which overwrites only Y. The Y
		// values here matter only for icons that stay hidden.
		upgradeBoostIcon_.SetPosition(910f, 76f );
		upgradeBoostIcon_.SetSize(25f, 25f );
		upgradeBoostIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		// Every upgrade icon starts hidden and is revealed only when UserData shows the matching
		// upgrade is owned.
		upgradeBoostIcon_.Visible = false;
		upgradeDexterityIcon_.SetPosition(911f, 103f );
		upgradeDexterityIcon_.SetSize(25f, 25f );
		upgradeDexterityIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeDexterityIcon_.Visible = false;
		upgradeAccelerationIcon_.SetPosition(911f, 129f );
		upgradeAccelerationIcon_.SetSize(25f, 25f );
		upgradeAccelerationIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeAccelerationIcon_.Visible = false;
		upgradeThiefShieldIcon_.SetPosition(910f, 156f );
		upgradeThiefShieldIcon_.SetSize(25f, 25f );
		upgradeThiefShieldIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeThiefShieldIcon_.Visible = false;
		upgradeDensityIcon_.SetPosition(910f, 185f );
		upgradeDensityIcon_.SetSize(25f, 25f );
		upgradeDensityIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeDensityIcon_.Visible = false;
		upgradeRedBarrierPassIcon_.SetPosition(910f, 210f );
		upgradeRedBarrierPassIcon_.SetSize(25f, 25f );
		upgradeRedBarrierPassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeRedBarrierPassIcon_.Visible = false;
		upgradeBlueBarrierPassIcon_.SetPosition(910f, 211f );
		upgradeBlueBarrierPassIcon_.SetSize(25f, 25f );
		upgradeBlueBarrierPassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeBlueBarrierPassIcon_.Visible = false;
		upgradeGreenBarrierPassIcon_.SetPosition(910f, 210f );
		upgradeGreenBarrierPassIcon_.SetSize(25f, 25f );
		upgradeGreenBarrierPassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeGreenBarrierPassIcon_.Visible = false;
		upgradeYellowBarrierPassIcon_.SetPosition(910f, 211f );
		upgradeYellowBarrierPassIcon_.SetSize(25f, 25f );
		upgradeYellowBarrierPassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		upgradeYellowBarrierPassIcon_.Visible = false;
		
		// The landscape top bar places the credits value and caption on the left and the time
		// caption and value on the right, all at y = 14.
		timeValueLabel_.SetPosition(799.00f, 14.00f );
		timeValueLabel_.SetSize(151.00f, 51.00f );
		timeValueLabel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		timeValueLabel_.Visible = true;
		// The 22-unit tall caption sits beside the 51-unit tall value label, both starting at y =
		// 14.
		moneyLabel_.SetPosition(160.00f, 14.00f );
		moneyLabel_.SetSize(117.00f, 22.00f );
		moneyLabel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		moneyLabel_.Visible = true;
		moneyValueLabel_.SetPosition(10.00f, 14.00f );
		moneyValueLabel_.SetSize(152.00f, 51.00f );
		moneyValueLabel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		moneyValueLabel_.Visible = true;
		
		// The frame sits 25 units above the panel's top edge and is partly clipped by
		// pickupPanel_.
		pickupBg_.SetPosition(14.00f, -25.00f );
		pickupBg_.SetSize(140.00f, 164.00f  );
		pickupBg_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupBg_.Visible = false;
		// The four pass icons and the stealer icon share the 70x70 box at (31, 19). The
		// invincibility icon is ten units wider and starts five units further left so that it
		// stays centred.
		pickupRedPassIcon_.SetPosition(31.00f, 19.00f );
		pickupRedPassIcon_.SetSize(70.00f, 70.00f );
		pickupRedPassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupRedPassIcon_.Visible = false;
		pickupGreenPassIcon_.SetPosition(31.00f, 19.00f );
		pickupGreenPassIcon_.SetSize(70.00f, 70.00f );
		pickupGreenPassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupGreenPassIcon_.Visible = false;
		pickupYellowPassIcon_.SetPosition(31.00f, 19.00f );
		pickupYellowPassIcon_.SetSize(70.00f, 70.00f );
		pickupYellowPassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupYellowPassIcon_.Visible = false;
		pickupBluePassIcon_.SetPosition(31.00f, 19.00f );
		pickupBluePassIcon_.SetSize(70.00f, 70.00f );
		pickupBluePassIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupBluePassIcon_.Visible = false;
		pickupInvincibilityIcon_.SetPosition(26.00f, 19.00f );
		pickupInvincibilityIcon_.SetSize(80.00f, 70.00f );
		pickupInvincibilityIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupInvincibilityIcon_.Visible = false;
		pickupStealerIcon_.SetPosition(31.00f, 19.00f );
		pickupStealerIcon_.SetSize(70.00f, 70.00f );
		pickupStealerIcon_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupStealerIcon_.Visible = false;
		// The timer sits at the top-right of the icon box, inside the 218x188 panel.
		pickupTimerValue_.SetPosition(97.00f, 19.00f );
		pickupTimerValue_.SetSize(40.00f, 20.00f );
		pickupTimerValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupTimerValue_.Visible = false;
		// The panel itself is visible while all of its children start hidden.
		// setPickupPanelVisible therefore controls the group as a whole, and showPickup controls
		// what appears in it.
		pickupPanel_.SetPosition(0.00f, 65.00f );
		pickupPanel_.SetSize(218.00f, 188.00f );
		pickupPanel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		pickupPanel_.Visible = true;

		timeLable_.SetPosition(682.00f, 14.00f );
		timeLable_.SetSize(117.00f, 22.00f );
		timeLable_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		timeLable_.Visible = true;
		// Shop-level labels end at x = 864 + 44 = 908, right beside the icons at about x = 910.
		// Bonus labels sit further left at x = 825, ending at 864.
		boostLevelValue_.SetPosition(864f, 76f );
		boostLevelValue_.SetSize(44f, 24f );
		boostLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		boostLevelValue_.Visible = false;
		dexterityLevelValue_.SetPosition(864f, 103f );
		dexterityLevelValue_.SetSize(44f, 24f );
		dexterityLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		dexterityLevelValue_.Visible = false;
		accelerationLevelValue_.SetPosition(864f, 130f );
		accelerationLevelValue_.SetSize(44f, 24f );
		accelerationLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		accelerationLevelValue_.Visible = false;
		thiefShieldLevelValue_.SetPosition(864f, 156f );
		thiefShieldLevelValue_.SetSize(44f, 24f );
		thiefShieldLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		thiefShieldLevelValue_.Visible = false;
		densityLevelValue_.SetPosition(864f, 184f );
		densityLevelValue_.SetSize(44f, 24f );
		densityLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		densityLevelValue_.Visible = false;
		boostExtraLevelValue_.SetPosition(825f, 77f );
		boostExtraLevelValue_.SetSize(39f, 24f );
		boostExtraLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		boostExtraLevelValue_.Visible = false;
		dexterityExtraLevelValue_.SetPosition(825f, 104f );
		dexterityExtraLevelValue_.SetSize(39f, 24f );
		dexterityExtraLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		dexterityExtraLevelValue_.Visible = false;
		accelerationExtraLevelValue_.SetPosition(825f, 130f );
		accelerationExtraLevelValue_.SetSize(39f, 24f );
		accelerationExtraLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		accelerationExtraLevelValue_.Visible = false;
		thiefShieldExtraLevelValue_.SetPosition(825f, 156f );
		thiefShieldExtraLevelValue_.SetSize(39f, 24f );
		thiefShieldExtraLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		thiefShieldExtraLevelValue_.Visible = false;
		densityExtraLevelValue_.SetPosition(825f, 184f );
		densityExtraLevelValue_.SetSize(39f, 24f );
		densityExtraLevelValue_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		densityExtraLevelValue_.Visible = false;

		// The triangle is centred horizontally: (960 - 256) / 2 = 352. The caption below it is
		// centred too: 187 + 585 / 2 ≈ 480.
		warningImage_.SetPosition(352.00f, 253.00f );
		warningImage_.SetSize(256.00f, 256.00f );
		warningImage_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		warningImage_.Visible = false;
		warningText_.SetPosition(187.00f, 471.00f );
		warningText_.SetSize(585.00f, 48.00f );
		warningText_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		warningText_.Visible = false;
		
		// The 64x64 button sits flush with the bottom-left of the screen (480 + 64 = 544). It
		// starts hidden until showPauseButton fades it in.
		pauseButton_.SetPosition(12.00f, 480.00f );
		pauseButton_.SetSize(64.00f, 64.00f );
		// These anchors tie the button to the bottom-left edges when the root is resized. Its
		// width and height anchors hold its size fixed.
		pauseButton_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.Bottom | Sce.PlayStation.HighLevel.UI.Anchors.Height | Sce.PlayStation.HighLevel.UI.Anchors.Left | Sce.PlayStation.HighLevel.UI.Anchors.Width;
		pauseButton_.Visible = false;
		// The panel covers the full screen. Its position on screen is later changed only through
		// its Transform3D translation, not through SetPosition.
		moveablePanel_.SetPosition(0.00f, 0.00f );
		moveablePanel_.SetSize(960.00f, 544.00f );
		moveablePanel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		moveablePanel_.Visible = true;
		// Captions sit at the bottom of each bar. The constructor rotates them about their
		// top-left corner so the text runs vertically.
		speedLabel_.SetPosition(809.00f, 442.00f );
		speedLabel_.SetSize(151.00f, 20.00f );
		speedLabel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		speedLabel_.Visible = true;
		accelerationLabel_.SetPosition(841.00f, 442.00f );
		accelerationLabel_.SetSize(151.00f, 20.00f );
		accelerationLabel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		accelerationLabel_.Visible = true;
		maxLabel_.SetPosition(876.00f, 374.00f );
		maxLabel_.SetSize(67.00f, 20.00f );
		maxLabel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		maxLabel_.Visible = false;
		// The four survival labels form two rows: headings at x = 675 and values at x = 782, at y
		// = 471 and y = 501. All stay hidden until showSurvivalInfo.
		targetText_.SetPosition(675.00f, 471.00f );
		targetText_.SetSize(102.00f, 30.00f );
		targetText_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		targetText_.Visible = false;
		targetDistanceText_.SetPosition(782.00f, 471.00f );
		targetDistanceText_.SetSize(94.00f, 30.00f );
		targetDistanceText_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		targetDistanceText_.Visible = false;
		recordText_.SetPosition(675.00f, 501.00f );
		recordText_.SetSize(102.00f, 30.00f );
		recordText_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		recordText_.Visible = false;
		recordDistance_.SetPosition(782.00f, 501.00f );
		recordDistance_.SetSize(94.00f, 30.00f );
		recordDistance_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		recordDistance_.Visible = false;
		// Both bars are 8 wide and 136 tall, spanning y = 394 to 530; speed is at x = 891 and
		// acceleration at x = 923. The constructor records 136 as each bar's full height.
		accelerationBarBg_.SetPosition(923.00f, 394.00f);
		accelerationBarBg_.SetSize(8.00f, 136.00f);
		accelerationBarBg_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		accelerationBarBg_.Visible = true;
		accelerationBar_.SetPosition(923.00f, 394.00f);
		accelerationBar_.SetSize(8.00f, 136.00f);
		accelerationBar_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		accelerationBar_.Visible = true;
		speedBarBg_.SetPosition(891.00f, 394.00f);
		speedBarBg_.SetSize(8.00f, 136.00f);
		speedBarBg_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		speedBarBg_.Visible = true;
		speedBar_.SetPosition(891.00f, 394.00f);
		speedBar_.SetSize(8.00f, 136.00f);
		speedBar_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		speedBar_.Visible = true;
		
		// Inside the strip, the description spans most of its width and the time label is narrower
		// and centred. Both start at the strip's top edge.
		missionDescription_.SetPosition(129.00f, 0.00f);
		missionDescription_.SetSize(702.00f, 24.00f);
		missionDescription_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		missionDescription_.Visible = true;
		missionTime_.SetPosition(277.00f, 0.00f);
		missionTime_.SetSize(404.00f, 24.00f);
		missionTime_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		missionTime_.Visible = true;
		// A full-width 960x25 strip across the middle of the screen. It is made visible here and
		// then hidden again in the constructor.
		missionPanel_.SetPosition(0.00f, 259.00f);
		missionPanel_.SetSize(960.00f, 25.00f);
		missionPanel_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.Height;
		missionPanel_.Visible = true;
		
		// The reward text sits roughly over the mission strip's position and starts hidden.
		creditsRewardText_.SetPosition(136.00f, 253.00f );
		creditsRewardText_.SetSize(688.00f, 38.00f );
		creditsRewardText_.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.None;
		creditsRewardText_.Visible = false;
		break;
	}
	// The chosen orientation is stored only after the widgets are placed. onShowing and onShown
	// switch on this value.
	_currentLayoutOrientation = orientation;
}

/// <summary>
/// Updates the widget text to current language.
/// </summary>  
/// <remarks>
/// Loads the widget text data based on current language and updates corresponding widget property.
/// </remarks>
public void UpdateLanguage() 
{
	// Assigns fixed English starting texts. It runs at the end of InitializeWidget, before the
	// constructor's showUpgradedItems, which then overwrites the level labels of owned upgrades;
	// unowned ones keep "Lv. 1" but stay hidden.
	timeValueLabel_.Text = "0";
	moneyLabel_.Text = "Credits";
	moneyValueLabel_.Text = "0";
	pickupTimerValue_.Text = "0";
	timeLable_.Text = "Time";
	boostLevelValue_.Text = "Lv. 1";
	dexterityLevelValue_.Text = "Lv. 1";
	accelerationLevelValue_.Text = "Lv. 1";
	thiefShieldLevelValue_.Text = "Lv. 1";
	densityLevelValue_.Text = "Lv. 1";
	// Bonus labels start as "+1" but are shown only after showUpgradedItems writes the real value.
	boostExtraLevelValue_.Text = "+1";
	dexterityExtraLevelValue_.Text = "+1";
	accelerationExtraLevelValue_.Text = "+1";
	thiefShieldExtraLevelValue_.Text = "+1";
	densityExtraLevelValue_.Text = "+1";
	// Default warning caption. showWarningIcon replaces it with whatever text the caller passes.
	warningText_.Text = "Slowing Down";
	speedLabel_.Text = "Speed";
	accelerationLabel_.Text = "Acceleration";
	maxLabel_.Text = "Max";
	targetText_.Text = "Target:";
	// Both distance values read "0m" until setTargetDistanceText and setRecordDistanceText supply
	// caller-formatted strings.
	targetDistanceText_.Text = "0m";
	recordText_.Text = "Record:";
	recordDistance_.Text = "0m";
	// The mission texts are replaced by descriptionVisible, timeVisible or the two slide methods,
	// which all take the text from the caller.
	missionDescription_.Text = "Get to _city_ within:";
	missionTime_.Text = "0 seconds";
	// Reward text starting value; setCreditsRewardText replaces it with caller-formatted text.
	creditsRewardText_.Text = "+0C";

}

/// <summary>
/// This event handler is called before the scene is showed.
/// You can register this event handler to the ShowingEvent of the scene.
/// </summary>
private void onShowing(object sender, System.EventArgs e) 
{
	switch (_currentLayoutOrientation) {
		case LayoutOrientation.Vertical:
		break;
		case LayoutOrientation.Horizontal:
		break;
		default:
		
			break;
	}
}

/// <summary>
/// This event handler is called after the scene is showed.
/// You can register this event handler to the ShownEvent of the scene.
/// </summary>    
private void onShown(object sender, System.EventArgs e) {
	switch (_currentLayoutOrientation) {
		case LayoutOrientation.Vertical:
		break;
		case LayoutOrientation.Horizontal:
		break;
		default:
		
			break;
	}
}

/// <summary>
/// Its image is swapped between blueHudBg_ and redHudBg_ by showBlueHud and showRedHud.
/// </summary>
private Sce.PlayStation.HighLevel.UI.ImageBox hudBg_;

/// <summary>
/// These six are addressed by number through setBgImagePosition, in slot order 1 to 6.
/// </summary>
private Sce.PlayStation.HighLevel.UI.ImageBox upgradeBg1_;
private Sce.PlayStation.HighLevel.UI.ImageBox upgradeBg2_;
private Sce.PlayStation.HighLevel.UI.ImageBox upgradeBg3_;
private Sce.PlayStation.HighLevel.UI.ImageBox upgradeBg4_;
private Sce.PlayStation.HighLevel.UI.ImageBox upgradeBg5_;
private Sce.PlayStation.HighLevel.UI.ImageBox upgradeBg6_;

private Sce.PlayStation.HighLevel.UI.ImageBox upgradeBoostIcon_;
private Sce.PlayStation.HighLevel.UI.ImageBox upgradeDexterityIcon_;
private Sce.PlayStation.HighLevel.UI.ImageBox upgradeAccelerationIcon_;
private Sce.PlayStation.HighLevel.UI.ImageBox upgradeThiefShieldIcon_;
private Sce.PlayStation.HighLevel.UI.ImageBox upgradeDensityIcon_;
private Sce.PlayStation.HighLevel.UI.ImageBox upgradeRedBarrierPassIcon_;
private Sce.PlayStation.HighLevel.UI.ImageBox upgradeBlueBarrierPassIcon_;
private Sce.PlayStation.HighLevel.UI.ImageBox upgradeGreenBarrierPassIcon_;
private Sce.PlayStation.HighLevel.UI.ImageBox upgradeYellowBarrierPassIcon_;

private Sce.PlayStation.HighLevel.UI.Label timeValueLabel_;
private Sce.PlayStation.HighLevel.UI.Label moneyLabel_;
private Sce.PlayStation.HighLevel.UI.Label moneyValueLabel_;

private Sce.PlayStation.HighLevel.UI.ImageBox pickupBg_;
private Sce.PlayStation.HighLevel.UI.ImageBox pickupRedPassIcon_;
private Sce.PlayStation.HighLevel.UI.ImageBox pickupGreenPassIcon_;
private Sce.PlayStation.HighLevel.UI.ImageBox pickupYellowPassIcon_;
private Sce.PlayStation.HighLevel.UI.ImageBox pickupBluePassIcon_;
private Sce.PlayStation.HighLevel.UI.ImageBox pickupInvincibilityIcon_;
private Sce.PlayStation.HighLevel.UI.ImageBox pickupStealerIcon_;
private Sce.PlayStation.HighLevel.UI.Label pickupTimerValue_;
private Sce.PlayStation.HighLevel.UI.Panel pickupPanel_;

private Sce.PlayStation.HighLevel.UI.Label timeLable_;
private Sce.PlayStation.HighLevel.UI.Label boostLevelValue_;
private Sce.PlayStation.HighLevel.UI.Label dexterityLevelValue_;
private Sce.PlayStation.HighLevel.UI.Label accelerationLevelValue_;
private Sce.PlayStation.HighLevel.UI.Label thiefShieldLevelValue_;
private Sce.PlayStation.HighLevel.UI.Label densityLevelValue_;
private Sce.PlayStation.HighLevel.UI.Label boostExtraLevelValue_;
private Sce.PlayStation.HighLevel.UI.Label dexterityExtraLevelValue_;
private Sce.PlayStation.HighLevel.UI.Label accelerationExtraLevelValue_;
private Sce.PlayStation.HighLevel.UI.Label thiefShieldExtraLevelValue_;
private Sce.PlayStation.HighLevel.UI.Label densityExtraLevelValue_;

private Sce.PlayStation.HighLevel.UI.ImageBox warningImage_;
private Sce.PlayStation.HighLevel.UI.Label warningText_;

private Sce.PlayStation.HighLevel.UI.Button pauseButton_;
private Sce.PlayStation.HighLevel.UI.Panel moveablePanel_;
private Sce.PlayStation.HighLevel.UI.Label speedLabel_;
private Sce.PlayStation.HighLevel.UI.Label accelerationLabel_;

private Sce.PlayStation.HighLevel.UI.Label maxLabel_;

private Sce.PlayStation.HighLevel.UI.Label targetText_;
private Sce.PlayStation.HighLevel.UI.Label targetDistanceText_;
private Sce.PlayStation.HighLevel.UI.Label recordText_;
private Sce.PlayStation.HighLevel.UI.Label recordDistance_;
private Sce.PlayStation.HighLevel.UI.Panel accelerationBarBg_;
private Sce.PlayStation.HighLevel.UI.Panel accelerationBar_;
private Sce.PlayStation.HighLevel.UI.Panel speedBarBg_;
private Sce.PlayStation.HighLevel.UI.Panel speedBar_;

private Sce.PlayStation.HighLevel.UI.Label missionDescription_;
private Sce.PlayStation.HighLevel.UI.Label missionTime_;
private Sce.PlayStation.HighLevel.UI.Panel missionPanel_;

private Sce.PlayStation.HighLevel.UI.Label creditsRewardText_;

/// <summary>
/// Written at the end of SetWidgetLayout and read by onShowing and onShown.
/// </summary>
private Sce.PlayStation.HighLevel.UI.LayoutOrientation _currentLayoutOrientation;

        /// <summary>
        /// Full heights of the two bar fills. They are captured in the constructor after layout
        /// (136 in landscape) and used by the unit-length setters to scale the fill; they are 0
        /// before the constructor runs.
        /// </summary>
        private float speedBarMaxHeight_ = 0.0f;
        private float accelerationBarMaxHeight_ = 0.0f;

        /// <summary>
        /// The red and blue variants are loaded once so that showRedHud and showBlueHud swap images
        /// without reloading files. This scene owns them, and cleanUp disposes them.
        /// </summary>
        private Sce.PlayStation.HighLevel.UI.ImageAsset blueHudBg_;
        private Sce.PlayStation.HighLevel.UI.ImageAsset redHudBg_;
        private Sce.PlayStation.HighLevel.UI.ImageAsset redPickupHudBg_;
        private Sce.PlayStation.HighLevel.UI.ImageAsset bluePickupHudBg_;
        private Sce.PlayStation.HighLevel.UI.ImageAsset redUpgradeHudBg_;
        private Sce.PlayStation.HighLevel.UI.ImageAsset blueUpgradeHudBg_;

        /// <summary>
        /// Records whether showPauseButton has already started the fade-in, so repeated calls do
        /// not restart it. hidePauseButton clears it.
        /// </summary>
        private bool pauseButtonShown_ = false;
        /// <summary>
        /// Order matters here. The widgets must exist and be laid out before fonts are replaced,
        /// upgrade rows are placed from their layout X values, and bar heights are captured from
        /// the laid-out size.
        /// </summary>
        public Hud()
        {
            //UI init.
            this.InitializeWidget();
            
			UIFont font;
			// A single 14-point font object is shared by the captions, the level labels and the
			// bar captions. Larger text gets separate instances.
			font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 14, FontStyle.Regular);

			moneyLabel_.Font = font;
			// The credits value gets its own 30-point instance, while the captions use the shared
			// 14-point font.
			moneyValueLabel_.Font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 30, FontStyle.Regular);

            timeLable_.Font = font;
			// The time value matches the credits value in size, each with its own 30-point
			// instance.
			timeValueLabel_.Font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 30, FontStyle.Regular);

			pickupTimerValue_.Font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 13, FontStyle.Regular);
			warningText_.Font =  new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 28, FontStyle.Regular);

			boostLevelValue_.Font = font;
			boostExtraLevelValue_.Font = font;
			dexterityLevelValue_.Font = font;
			dexterityExtraLevelValue_.Font = font;
			accelerationLevelValue_.Font = font;
			accelerationExtraLevelValue_.Font = font;
			thiefShieldLevelValue_.Font = font;
			thiefShieldExtraLevelValue_.Font = font;
			densityLevelValue_.Font = font;
			densityExtraLevelValue_.Font = font;

			// The blue variants reuse the same image files InitializeWidget assigned at first, so
			// showBlueHud restores the starting look.
			blueHudBg_ = new ImageAsset("/Application/assets/hud/hudmaintopbar_notime.png",true);
			redHudBg_ = new ImageAsset("/Application/assets/hud/hudmaintopbar_notime_red.png",true);

			redPickupHudBg_ = new ImageAsset("/Application/assets/hud/pickupbackground_bluestroke_red.png",true);
			bluePickupHudBg_ = new ImageAsset("/Application/assets/hud/pickupbackground_bluestroke.png",true);

			redUpgradeHudBg_ = new ImageAsset("/Application/assets/hud/upgradebackground_single_red.png",true);
			blueUpgradeHudBg_ = new ImageAsset("/Application/assets/hud/upgradebackground_single.png",true);

			// missionTime_ and creditsRewardText_ reuse this same 27-point font object.
			missionDescription_.Font = new  UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 27, FontStyle.Regular);
			missionTime_.Font = missionDescription_.Font;

			// One 16-point font is shared by all four survival labels.
			targetText_.Font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 16, FontStyle.Regular);
			targetDistanceText_.Font = targetText_.Font;
			recordText_.Font = targetText_.Font;
			recordDistance_.Font = targetText_.Font;
			
			creditsRewardText_.Font = missionDescription_.Font;

            // This must run after InitializeWidget, because it reads each widget's X from the
            // landscape layout and reveals widgets that the layout left hidden.
            showUpgradedItems();

            // Touching the pause button runs handlePauseButton, which pauses audio and pushes the
            // pause state.
            pauseButton_.ButtonAction += handlePauseButton;

			// Keeps the button out of key-focus handling, so it responds only to touch.
			pauseButton_.Focusable = false;
																		  
			// The top-left pivot makes the rotation below turn each caption around its top-left
			// corner rather than its centre.
			speedLabel_.PivotType = PivotType.TopLeft;
			accelerationLabel_.PivotType = PivotType.TopLeft;

			// Multiplies the existing transform by a -90° turn about Z, so any transform already
			// on the label is kept and the rotation is added to it.
			speedLabel_.Transform3D *= Matrix4.RotationZ(FMath.Radians(-90.0f));
			accelerationLabel_.Transform3D *= Matrix4.RotationZ(FMath.Radians(-90.0f));

			// All four bar panels get a bottom-centre pivot before their heights are changed
			// below.
			speedBar_.PivotType = PivotType.BottomCenter;
			accelerationBar_.PivotType = PivotType.BottomCenter;
			speedBarBg_.PivotType = PivotType.BottomCenter;
			accelerationBarBg_.PivotType = PivotType.BottomCenter;

			speedLabel_.Font = font;
			accelerationLabel_.Font = font;

			maxLabel_.Font = font;

            // The layout made the strip visible, but it starts hidden. It appears later through
            // missionBGVisible or setMissionBGVisibility.
            missionPanel_.Visible = false;
			// Reads the laid-out height (136) as the full scale. Then it keeps the backgrounds at
			// full height and sets both fills to 0, so the bars start empty until the unit-length
			// setters are called.
			speedBarMaxHeight_ = speedBar_.Height;
			accelerationBarMaxHeight_ = accelerationBar_.Height;
			speedBarBg_.Height = speedBarMaxHeight_;
			accelerationBarBg_.Height = accelerationBarMaxHeight_;
			accelerationBar_.Height = 0.0f;
			speedBar_.Height = 0.0f;
			// Every widget and asset is disposed as soon as the scene is hidden, so the setters
			// must not be called on this instance after that.
			this.Hidden += cleanUp;
        }
       
        /// <summary>
        /// Event handler for Hidden. It disposes each widget one by one, child widgets before or
        /// alongside their panels, and then disposes the six colour-variant assets loaded in the
        /// constructor.
        /// </summary>
        public void cleanUp(object sender,EventArgs e){
		   // Dispose all child UI widgets.    
			hudBg_.Dispose();
			pickupBg_.Dispose();
			upgradeBg1_.Dispose();
			upgradeBg2_.Dispose();
			upgradeBg3_.Dispose();
			upgradeBg4_.Dispose();
			upgradeBg5_.Dispose();
			upgradeBg6_.Dispose();
			
			pickupInvincibilityIcon_.Dispose();
			pickupGreenPassIcon_.Dispose();
			pickupRedPassIcon_.Dispose();
			pickupBluePassIcon_.Dispose();
			pickupYellowPassIcon_.Dispose();
			pickupStealerIcon_.Dispose();
			
			upgradeBoostIcon_.Dispose();
			upgradeDexterityIcon_.Dispose();
			upgradeAccelerationIcon_.Dispose();
			upgradeThiefShieldIcon_.Dispose();
			upgradeDensityIcon_.Dispose();
			upgradeRedBarrierPassIcon_.Dispose();
			upgradeBlueBarrierPassIcon_.Dispose();
			upgradeGreenBarrierPassIcon_.Dispose();
			upgradeYellowBarrierPassIcon_.Dispose();
			
			timeValueLabel_.Dispose();
			moneyLabel_.Dispose();
			moneyValueLabel_.Dispose();
			
			pickupTimerValue_.Dispose();
			pickupPanel_.Dispose();
			
			timeLable_.Dispose();
			boostLevelValue_.Dispose();
			dexterityLevelValue_.Dispose();
			accelerationLevelValue_.Dispose();
			thiefShieldLevelValue_.Dispose();
			densityLevelValue_.Dispose();
			boostExtraLevelValue_.Dispose();
			dexterityExtraLevelValue_.Dispose();
			accelerationExtraLevelValue_.Dispose();
			thiefShieldExtraLevelValue_.Dispose();
			densityExtraLevelValue_.Dispose();
			
			warningImage_.Dispose();
			warningText_.Dispose();
			
			pauseButton_.Dispose();
			moveablePanel_.Dispose();
			speedLabel_.Dispose();
			accelerationLabel_.Dispose();
			
			maxLabel_.Dispose();
			
			targetText_.Dispose();
			targetDistanceText_.Dispose();
			recordText_.Dispose();
			recordDistance_.Dispose();
			accelerationBarBg_.Dispose();
			accelerationBar_.Dispose();
			speedBarBg_.Dispose();
			speedBar_.Dispose();
			
			missionDescription_.Dispose();
			missionTime_.Dispose();
			missionPanel_.Dispose();
			
			creditsRewardText_.Dispose();

            // Dispose image resources.
            this.blueHudBg_.Dispose();
            this.redHudBg_.Dispose();
            this.redPickupHudBg_.Dispose();
            this.bluePickupHudBg_.Dispose();
            this.redUpgradeHudBg_.Dispose();
            this.blueUpgradeHudBg_.Dispose();
        }
		
		/// <summary>
		/// Runs when the object is collected and disposes the six colour-variant image assets
		/// created in the constructor.
		/// </summary>
		~Hud(){
			this.blueHudBg_.Dispose();
            this.redHudBg_.Dispose();
            this.redPickupHudBg_.Dispose();
            this.bluePickupHudBg_.Dispose();
            this.redUpgradeHudBg_.Dispose();
            this.blueUpgradeHudBg_.Dispose();
		}

        /// <summary>
        /// Sets the scene's own Visible flag only. Widgets hidden individually stay hidden, so
        /// showAll does not undo hidePickupIcon or hideWarningIcon.
        /// </summary>
        public void showAll()
        {
            this.Visible = true;
        }

        public void hideAll()
        {
            this.Visible = false;
        }

        /// <summary>
        /// Toggles the whole pickup group at once, leaving each icon's own visibility unchanged.
        /// </summary>
        public void setPickupPanelVisible(bool visible)
        {
            pickupPanel_.Visible = visible;
        }

		/// <summary>
		/// Clamps the fraction to the range 0 to 1 before scaling. With a full height of 136, 0.25
		/// gives 34, 1.7 is clamped to 136 and -0.2 gives 0. The background is reset to full height
		/// on each call.
		/// </summary>
		public void setSpeedBarUnitLength(float lengthUnit)
		{
			if(lengthUnit>1.0f) lengthUnit = 1.0f;
			if(lengthUnit<0.0f) lengthUnit = 0.0f;
			speedBar_.Height = lengthUnit * speedBarMaxHeight_;
			speedBarBg_.Height = speedBarMaxHeight_;
		}

		/// <summary>
		/// Works like setSpeedBarUnitLength but for the acceleration bar. For example, 0.5 gives 68
		/// out of 136.
		/// </summary>
		public void setAccelerationBarUnitLength(float lengthUnit)
		{
			if(lengthUnit>1.0f) lengthUnit = 1.0f;
			if(lengthUnit<0.0f) lengthUnit = 0.0f;
			accelerationBar_.Height = lengthUnit * accelerationBarMaxHeight_;
			accelerationBarBg_.Height = accelerationBarMaxHeight_;
		}

        /// <summary>
        /// Hides the button immediately, with no effect. Clearing the flag lets the next
        /// showPauseButton fade it in again.
        /// </summary>
        public void hidePauseButton()
        {
            pauseButton_.Visible = false;
            pauseButtonShown_ = false;
        }

		/// <summary>
		/// Hides the strip and both texts at once, without effects. Contrast setMissionBGVisibility
		/// and the slide methods, which animate.
		/// </summary>
		public void hideMissionPanel()
		{
			missionPanel_.Visible = false;
			missionTime_.Visible = false;
			missionDescription_.Visible = false;
		}

		/// <summary>
		/// Toggles only the strip. The description and time keep their own visibility.
		/// </summary>
		public void missionBGVisible(bool visible)
		{
			missionPanel_.Visible = visible;
		}
		/// <summary>
		/// Shows or hides the description instantly and always replaces its text, even when hiding
		/// it.
		/// </summary>
		public void descriptionVisible(bool visible, string currentText)
		{
			missionDescription_.Visible = visible;
            missionDescription_.Text = currentText;
		}
        /// <summary>
        /// The instant counterpart of setMissionTimeVisibility. The text is replaced in both cases.
        /// </summary>
        public void timeVisible(bool visible, string currentText)
        {
            missionTime_.Visible = visible;
            missionTime_.Text = currentText;
        }
        /// <summary>
        /// Fades the strip in or out linearly over the given time. The caller picks the duration,
        /// and the children's own Visible flags are not changed here.
        /// </summary>
        public void setMissionBGVisibility(bool visible, float time)
        {
            if (visible)
            {
				
                // A new effect object is created on each call, so calls made in quick succession
                // start separate effects on the same panel.
                FadeInEffect effect = new FadeInEffect();
                effect.Widget = missionPanel_;
                effect.Time = time;
                effect.Interpolator = FadeInEffectInterpolator.Linear;
                effect.Start();
            }
            else
            {
                FadeOutEffect effect = new FadeOutEffect();
                effect.Widget = missionPanel_;
                effect.Time = time;
                effect.Interpolator = FadeOutEffectInterpolator.Linear;
                effect.Start();
            }
        }

        /// <summary>
        /// The text is assigned before the effect starts, so the new description is what slides in
        /// or out. Both directions use Left, so it enters and leaves moving leftward.
        /// </summary>
        public void setMissionDescriptionVisibility(bool visible, string description, float time)
        {
            this.missionDescription_.Text = description;
            if (visible)
            {
                SlideInEffect effect = new SlideInEffect();
                effect.Widget = missionDescription_;
                effect.Time = time;
                effect.MoveDirection = FourWayDirection.Left;
                effect.Interpolator = SlideInEffectInterpolator.Linear;
                effect.Start();
            }
            else
            {
                SlideOutEffect effect = new SlideOutEffect();
                effect.Widget = missionDescription_;
                effect.Time = time;
                effect.MoveDirection = FourWayDirection.Left;
                effect.Interpolator = SlideOutEffectInterpolator.Linear;
                effect.Start();
            }
        }

        /// <summary>
        /// Same pattern as setMissionDescriptionVisibility, applied to the time line. The text is
        /// set first, then the slide starts.
        /// </summary>
        public void setMissionTimeVisibility(bool visible, string timeText, float time)
        {
            this.missionTime_.Text = timeText;
            if (visible)
            {
                SlideInEffect effect = new SlideInEffect();
                effect.Widget = missionTime_;
                effect.Time = time;
                effect.MoveDirection = FourWayDirection.Left;
                effect.Interpolator = SlideInEffectInterpolator.Linear;
                effect.Start();
            }
            else
            {
                SlideOutEffect effect = new SlideOutEffect();
                effect.Widget = missionTime_;
                effect.Time = time;
                effect.MoveDirection = FourWayDirection.Left;
                effect.Interpolator = SlideOutEffectInterpolator.Linear;
                effect.Start();
            }
        }

        /// <summary>
        /// Safe to call every frame. Only the first call after construction or after
        /// hidePauseButton starts the 500 fade-in, and later calls return without doing anything.
        /// </summary>
        public void showPauseButton()
        {
            if(pauseButtonShown_ == false)
            {
                FadeInEffect effect = new FadeInEffect();
                effect.Widget = pauseButton_;
                effect.Time = 500.0f;
                effect.Interpolator = FadeInEffectInterpolator.Linear;
                effect.Start();
                pauseButtonShown_ = true;
            }
        }

        /// <summary>
        /// Overwrites only the translation column of the panel's transform and keeps its existing W
        /// and the rotation and scale part. Only widgets inside moveablePanel_ move; the bars,
        /// mission strip and survival texts stay put.
        /// </summary>
        public void setMoveablePanelPosition(Vector3 position)
        {
            Matrix4 t = moveablePanel_.Transform3D;
            // For example, passing (0, -80, 0) shifts the whole top HUD block 80 units in Y from
            // its laid-out place.
            t.ColumnW = new Vector4(position.X, position.Y, position.Z, t.ColumnW.W);
            moveablePanel_.Transform3D = t;
        }

        /// <summary>
        /// Reads back the translation set by setMoveablePanelPosition, starting at (0, 0, 0) before
        /// any move.
        /// </summary>
        public Vector3 getMoveablePanelPosition()
        {
            Matrix4 t = moveablePanel_.Transform3D;
            Vector3 p = new Vector3(t.ColumnW.X, t.ColumnW.Y, t.ColumnW.Z);
            return p;
        }

        /// <summary>
        /// Switches to the preloaded red images. All six upgrade backgrounds share the same red
        /// asset instance, so this does not reload any file.
        /// </summary>
        public void showRedHud()
        {
            hudBg_.Image = this.redHudBg_;
            pickupBg_.Image = this.redPickupHudBg_;

            upgradeBg1_.Image = this.redUpgradeHudBg_;
            upgradeBg2_.Image = this.redUpgradeHudBg_;
            upgradeBg3_.Image = this.redUpgradeHudBg_;
            upgradeBg4_.Image = this.redUpgradeHudBg_;
            upgradeBg5_.Image = this.redUpgradeHudBg_;
            upgradeBg6_.Image = this.redUpgradeHudBg_;
        }

        /// <summary>
        /// Restores the blue images, which are the same files InitializeWidget first assigned.
        /// </summary>
        public void showBlueHud()
        {
            hudBg_.Image = this.blueHudBg_;
            pickupBg_.Image = this.bluePickupHudBg_;

            upgradeBg1_.Image = this.blueUpgradeHudBg_;
            upgradeBg2_.Image = this.blueUpgradeHudBg_;
            upgradeBg3_.Image = this.blueUpgradeHudBg_;
            upgradeBg4_.Image = this.blueUpgradeHudBg_;
            upgradeBg5_.Image = this.blueUpgradeHudBg_;
            upgradeBg6_.Image = this.blueUpgradeHudBg_;

        }

        /// <summary>
        /// With the effect, all four labels slide upward at once over 200; without it, they simply
        /// become visible. The two variants end in the same visible state.
        /// </summary>
        public void showSurvivalInfo(bool useEffect)
        {
			if(useEffect)
			{
				SlideInEffect effect = new SlideInEffect();
				effect.Widget = targetText_;
				effect.Time = 200.0f;
				effect.Interpolator = SlideInEffectInterpolator.Linear;
				effect.MoveDirection = FourWayDirection.Up;
				effect.Start();

				// The same variable is reused for each new effect, and earlier effects keep
				// running after it is reassigned.
				effect = new SlideInEffect();
				effect.Widget = targetDistanceText_;
				effect.Time = 200.0f;
				effect.Interpolator = SlideInEffectInterpolator.Linear;
				effect.MoveDirection = FourWayDirection.Up;
				effect.Start();

				effect = new SlideInEffect();
				effect.Widget = recordText_;
				effect.Time = 200.0f;
				effect.Interpolator = SlideInEffectInterpolator.Linear;
				effect.MoveDirection = FourWayDirection.Up;
				effect.Start();
				
				effect = new SlideInEffect();
				effect.Widget = recordDistance_;
				effect.Time = 200.0f;
				effect.Interpolator = SlideInEffectInterpolator.Linear;
				effect.MoveDirection = FourWayDirection.Up;
				effect.Start();

			}
			else {
				targetText_.Visible = true;
				targetDistanceText_.Visible = true;
				recordText_.Visible = true;
				recordDistance_.Visible = true;
			}
        }
        /// <summary>
        /// The mirror of showSurvivalInfo. The four labels slide downward over 200, or are hidden
        /// instantly when no effect is wanted.
        /// </summary>
        public void hideSurvivalInfo(bool useEffect)
        {
			if(useEffect)
			{

				SlideOutEffect effect = new SlideOutEffect();
				effect.Widget = targetText_;
				effect.Time = 200.0f;
				effect.Interpolator = SlideOutEffectInterpolator.Linear;
				effect.MoveDirection = FourWayDirection.Down;
				effect.Start();
				
				effect = new SlideOutEffect();
				effect.Widget = targetDistanceText_;
				effect.Time = 200.0f;
				effect.Interpolator = SlideOutEffectInterpolator.Linear;
				effect.MoveDirection = FourWayDirection.Down;
				effect.Start();
				
				effect = new SlideOutEffect();
				effect.Widget = recordText_;
				effect.Time = 200.0f;
				effect.Interpolator = SlideOutEffectInterpolator.Linear;
				effect.MoveDirection = FourWayDirection.Down;
				effect.Start();

				effect = new SlideOutEffect();
				effect.Widget = recordDistance_;
				effect.Time = 200.0f;
				effect.Interpolator = SlideOutEffectInterpolator.Linear;
				effect.MoveDirection = FourWayDirection.Down;
				effect.Start();
			}
			else {
				targetText_.Visible = false;
				targetDistanceText_.Visible = false;
				recordText_.Visible = false;
				recordDistance_.Visible = false;
			}
        }

        /// <summary>
        /// By default the text fades in over 200; passing false shows it at once.
        /// hideCreditsRewardText defaults to a shorter 100 fade-out.
        /// </summary>
        public void showCreditsRewardText(bool useEffect=true, float time = 200.0f)
        {
			if(useEffect) {
				FadeInEffect effect = new FadeInEffect();
				effect.Widget = creditsRewardText_;
				effect.Time = time;
				effect.Interpolator = FadeInEffectInterpolator.Linear;
				effect.Start();
			}
			else creditsRewardText_.Visible = true;
        }

        /// <summary>
        /// Fades the reward text out over the given time (default 100), or hides it instantly when
        /// useEffect is false.
        /// </summary>
        public void hideCreditsRewardText(bool useEffect=true, float time = 100.0f)
        {
			if(useEffect){
				FadeOutEffect effect = new FadeOutEffect();
	            effect.Widget = creditsRewardText_;
	            effect.Time = time;
	            effect.Interpolator = FadeOutEffectInterpolator.Linear;
	            effect.Start();
			}
			else creditsRewardText_.Visible = false;
        }

        /// <summary>
        /// Displays the caller's string as is; formatting such as the "+…C" form used at start-up
        /// is up to the caller.
        /// </summary>
        public void setCreditsRewardText(string text)
        {
            creditsRewardText_.Text = text;
        }

        /// <summary>
        /// Caller supplies the finished text, such as a number with the "m" suffix used at
        /// start-up.
        /// </summary>
        public void setTargetDistanceText(string target)
        {
            targetDistanceText_.Text = target;
        }

        /// <summary>
        /// Same as setTargetDistanceText, but for the record value.
        /// </summary>
        public void setRecordDistanceText(string record)
        {
            recordDistance_.Text = record;
        }

        /// <summary>
        /// Shows picked up item.
        /// </summary>
        /// <param name="pickup">Name of the pickup.</param>
        public void showPickup(string pickup)
        {
            // Matches exact, case-sensitive names, and any other name changes nothing. It never
            // hides a previously shown icon, so callers use hidePickupIcon before switching
            // pickups. The timer is shown separately by setPickupTime.
            switch (pickup)
            {
                case "Invincibility":
                    pickupBg_.Visible = true;
                    pickupInvincibilityIcon_.Visible = true;
                    break;

                case "RedPass":
                    pickupBg_.Visible = true;
                    pickupRedPassIcon_.Visible = true;
                    break;

                case "GreenPass":
                    pickupBg_.Visible = true;
                    pickupGreenPassIcon_.Visible = true;
                    break;

                case "BluePass":
                    pickupBg_.Visible = true;
                    pickupBluePassIcon_.Visible = true;
                    break;

                case "YellowPass":
                    pickupBg_.Visible = true;
                    pickupYellowPassIcon_.Visible = true;
                    break;

                case "Stealer":
                    pickupBg_.Visible = true;
                    pickupStealerIcon_.Visible = true;
                    break;
            }
        }
        
        /// <summary>
        /// Hide pickup icons.
        /// </summary>
        public void hidePickupIcon()
        {
            // Also hides the frame and the timer, which returns the pickup box to its empty state.
            pickupBg_.Visible = false;
            pickupInvincibilityIcon_.Visible = false;
            pickupGreenPassIcon_.Visible = false;
            pickupRedPassIcon_.Visible = false;
            pickupYellowPassIcon_.Visible = false;
            pickupBluePassIcon_.Visible = false;
            pickupStealerIcon_.Visible = false;
            pickupTimerValue_.Visible = false;
        }

        public void hideWarningIcon()
        {
            warningImage_.Visible = false;
            warningText_.Visible = false;
        }

        /// <summary>
        /// The triangle and caption become visible together, and the caption text is replaced on
        /// each call.
        /// </summary>
        public void showWarningIcon(string warningText)
        {
            warningImage_.Visible = true;
            warningText_.Visible = true;
            this.warningText_.Text = warningText;
        }

        // ------------------------------------------
        // SET METHODS
        // ------------------------------------------
	
        // Sets pickup time text.
        public void setPickupTime(string time)
        {
            // Shows the timer even if no pickup icon is visible, and leaves all formatting of the
            // time text to the caller.
            pickupTimerValue_.Visible = true;
            pickupTimerValue_.Text = time;
        }
		
        public void setTime(double time)
        {
			// Resets the heading in case setDistance changed it. "F02" gives two decimals, for
			// example 75.456 becomes "75.46" and 3 becomes "3.00".
			timeLable_.Text = "Time";
            timeValueLabel_.Text = time.ToString("F02");
        }

        public void setDistance(int distance)
        {
			// Switches the shared value slot to distance mode; for example, 1203 shows "1203"
			// under the heading "Distance".
			timeLable_.Text = "Distance";
			timeValueLabel_.Text = distance.ToString();
        }

        // Sets credits text.
        public void setCredits(float credits)
        {
			// "#0" rounds to a whole number with no decimals and no separators, for example 1234.7
			// shows "1235" and 0.3 shows "0".
			moneyValueLabel_.Text = credits.ToString("#0");
        }
        // ---------------------------------------
        // EVENT HANDLERS
        // ---------------------------------------
        private void handlePauseButton(object sender, TouchEventArgs e)
        {
            // Pauses the music, plays the menu choice sound and stops the engine loop before the
            // pause state is pushed, so the pause screen opens without engine noise.
            GameSoundManager.Instance.pauseMusic();
            GameSoundManager.Instance.playSound("MenuOptionChoose");
            GameSoundManager.Instance.stopSound("Engine");
            GameSystem.Instance.pushState<GamePauseLoadState>();
        }

		/// <summary>
		/// Check the current user data to see what upgrades are present and apply them to the upgrade splash screen
		/// </summary>
        private void showUpgradedItems()
        {
            // Fills the upgrade column once from the saved user data, packing rows from the top in
            // a fixed order: boost, dexterity, acceleration, thief shield, density, then one
            // barrier pass. At most six rows are used, matching the six backgrounds.
            UserData userData = UserData.Instance;
            // Counts how many rows are filled so far. A row's background slot is positionNumber +
            // 1, and its Y values come from the two start constants plus positionNumber × 27.
            int positionNumber = 0;
            // A stat gets a row when its shop and extra levels are not both zero. For example,
            // shop 0 and extra 2 still shows a row, reading "Lv.0" with a green "+2".
            if (userData.ShopBoostUpgradeLevel + userData.ExtraBoostUpgradeLevel != 0)
            {
                setBgImagePosition(positionNumber + 1, UPGRADE_BG_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
                upgradeBoostIcon_.Visible = true;
                // Keeps the icon's landscape X and moves only its Y to the current row.
                upgradeBoostIcon_.SetPosition(upgradeBoostIcon_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
                boostLevelValue_.Visible = true;
				// Written without a space ("Lv.3"), unlike the "Lv. 1" text that UpdateLanguage
				// sets.
				boostLevelValue_.Text = "Lv." + userData.ShopBoostUpgradeLevel.ToString();
                boostLevelValue_.SetPosition(boostLevelValue_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
				// The green bonus label is revealed only for a nonzero extra level, so a row can
				// show the shop level alone.
				if (userData.ExtraBoostUpgradeLevel != 0) {
					boostExtraLevelValue_.Visible = true;
                    boostExtraLevelValue_.SetPosition(boostExtraLevelValue_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
	                boostExtraLevelValue_.Text = "+" + userData.ExtraBoostUpgradeLevel.ToString();
				}
                // Advances only when a row was used, so owned upgrades stay packed with no gaps.
                // For example, if boost is not owned, dexterity takes row 0 at y 58/76.
                positionNumber++;
            }

            if (userData.ShopDexterityUpgradeLevel + userData.ExtraDexterityUpgradeLevel != 0)
            {
                setBgImagePosition(positionNumber + 1, UPGRADE_BG_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
                upgradeDexterityIcon_.Visible = true;
                upgradeDexterityIcon_.SetPosition(upgradeDexterityIcon_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
                dexterityLevelValue_.Visible = true;
				dexterityLevelValue_.Text = "Lv." + userData.ShopDexterityUpgradeLevel.ToString();
                dexterityLevelValue_.SetPosition(dexterityLevelValue_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
				if (userData.ExtraDexterityUpgradeLevel != 0) {
					dexterityExtraLevelValue_.Visible = true;
                    dexterityExtraLevelValue_.SetPosition(dexterityExtraLevelValue_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
	                dexterityExtraLevelValue_.Text = "+" + userData.ExtraDexterityUpgradeLevel.ToString();
				}
                positionNumber++;
            }

            // Same row logic as boost and dexterity. If only dexterity and acceleration are owned,
            // acceleration lands in row 1 with its background at 85 and contents at 103.
            if (userData.ShopAccelerationUpgradeLevel + userData.ExtraAccelerationUpgradeLevel != 0)
            {
                setBgImagePosition(positionNumber + 1, UPGRADE_BG_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
                upgradeAccelerationIcon_.Visible = true;
                upgradeAccelerationIcon_.SetPosition(upgradeAccelerationIcon_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
                accelerationLevelValue_.Visible = true;
				accelerationLevelValue_.Text = "Lv." + userData.ShopAccelerationUpgradeLevel.ToString();
                accelerationLevelValue_.SetPosition(accelerationLevelValue_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
				if (userData.ExtraAccelerationUpgradeLevel != 0) {
					accelerationExtraLevelValue_.Visible = true;
                    accelerationExtraLevelValue_.SetPosition(accelerationExtraLevelValue_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
	                accelerationExtraLevelValue_.Text = "+" + userData.ExtraAccelerationUpgradeLevel.ToString();
				}
                positionNumber++;
            }

            // The thief shield bonus is counted as the extra level minus one. For example, extra 3
            // shows "+2", and extra 1 counts as no bonus, so with shop level 0 the row is skipped.
            uint thiefShieldTotalValue = userData.ExtraThiefShieldUpgradeLevel - 1;
            if (userData.ShopThiefShieldUpgradeLevel + thiefShieldTotalValue != 0)
            {
                setBgImagePosition(positionNumber + 1, UPGRADE_BG_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
                upgradeThiefShieldIcon_.Visible = true;
                upgradeThiefShieldIcon_.SetPosition(upgradeThiefShieldIcon_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
                thiefShieldLevelValue_.Visible = true;
				thiefShieldLevelValue_.Text = "Lv." + userData.ShopThiefShieldUpgradeLevel.ToString();
                thiefShieldLevelValue_.SetPosition(thiefShieldLevelValue_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
				// Tested against the reduced value, so the bonus label appears only when the extra
				// level is above one.
				if (thiefShieldTotalValue!= 0) {
					thiefShieldExtraLevelValue_.Visible = true;
                    thiefShieldExtraLevelValue_.SetPosition(thiefShieldExtraLevelValue_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
	                thiefShieldExtraLevelValue_.Text = "+" + (thiefShieldTotalValue).ToString();
				}
                positionNumber++;
            }

            // Density is the last stat row, so when all five stats are owned it takes row 4 with
            // its background at 58 + 4 × 27 = 166.
            if (userData.ShopDensityUpgradeLevel + userData.ExtraDensityUpgradeLevel != 0)
            {
                setBgImagePosition(positionNumber + 1, UPGRADE_BG_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
                upgradeDensityIcon_.Visible = true;
                upgradeDensityIcon_.SetPosition(upgradeDensityIcon_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
                densityLevelValue_.Visible = true;
				densityLevelValue_.Text = "Lv." + userData.ShopDensityUpgradeLevel.ToString();
                densityLevelValue_.SetPosition(densityLevelValue_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
				if (userData.ExtraDensityUpgradeLevel != 0) {
					densityExtraLevelValue_.Visible = true;
                    densityExtraLevelValue_.SetPosition(densityExtraLevelValue_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
	                densityExtraLevelValue_.Text = "+" + userData.ExtraDensityUpgradeLevel.ToString();
				}
                positionNumber++;
            }

			// Only one barrier-pass colour can match, and it takes the next free row.
			// positionNumber is not advanced because nothing follows. Any other
			// PermanentBarrierPass value shows no barrier row.
			if (userData.PermanentBarrierPass == Barrier.ColourType.RED) {
				setBgImagePosition(positionNumber + 1, UPGRADE_BG_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
				upgradeRedBarrierPassIcon_.Visible = true;
                upgradeRedBarrierPassIcon_.SetPosition(upgradeRedBarrierPassIcon_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
			}
			else if (userData.PermanentBarrierPass == Barrier.ColourType.GREEN) {
				setBgImagePosition(positionNumber + 1, UPGRADE_BG_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
				upgradeGreenBarrierPassIcon_.Visible = true;
                upgradeGreenBarrierPassIcon_.SetPosition(upgradeGreenBarrierPassIcon_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
			}
			else if (userData.PermanentBarrierPass == Barrier.ColourType.BLUE) {
				setBgImagePosition(positionNumber + 1, UPGRADE_BG_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
				upgradeBlueBarrierPassIcon_.Visible = true;
                upgradeBlueBarrierPassIcon_.SetPosition(upgradeBlueBarrierPassIcon_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
			}
			else if (userData.PermanentBarrierPass == Barrier.ColourType.YELLOW) {
				setBgImagePosition(positionNumber + 1, UPGRADE_BG_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
				upgradeYellowBarrierPassIcon_.Visible = true;
                upgradeYellowBarrierPassIcon_.SetPosition(upgradeYellowBarrierPassIcon_.X, UPGRADE_START_Y_POSITION + positionNumber * UPGRADE_Y_OFFSET);
			}

        }

        /// <summary>
        /// Moves background slot 1 to 6 to the given Y, keeping its X, and reveals it. Any other id
        /// is ignored, so a seventh row would show its icon without a background.
        /// </summary>
        private void setBgImagePosition(int bgId, float yPosition)
        {
            switch (bgId)
            {
                case 1:
                    upgradeBg1_.SetPosition(upgradeBg1_.X, yPosition);
                    upgradeBg1_.Visible = true;
                    break;

                case 2:
                    upgradeBg2_.SetPosition(upgradeBg2_.X, yPosition);
                    upgradeBg2_.Visible = true;
                    break;

                case 3:
                    upgradeBg3_.SetPosition(upgradeBg3_.X, yPosition);
                    upgradeBg3_.Visible = true;
                    break;

                case 4:
                    upgradeBg4_.SetPosition(upgradeBg4_.X, yPosition);
                    upgradeBg4_.Visible = true;
                    break;

                case 5:
                    upgradeBg5_.SetPosition(upgradeBg5_.X, yPosition);
                    upgradeBg5_.Visible = true;
                    break;

                case 6:
                    upgradeBg6_.SetPosition(upgradeBg6_.X, yPosition);
                    upgradeBg6_.Visible = true;
                    break;
            }
        }
	}
}
