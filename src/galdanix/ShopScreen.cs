/**
* \file shopscreen.cs
* \~english
* \brief The shop upgrade interface uses the HighLevel UI library to display the SHOP upgrade screen and allows the user to do so.
* The SHOP upgrade screen uses pirulen font to display and allow the user to upgrade their ship within the game. 
* \~french
* \brief L'interface de mise à niveau du shop utilise la bibliothèque HighLevel UI pour afficher l'écran de mise à niveau du SHOP et permet à l'utilisateur de le faire.
* L'écran de mise à niveau du SHOP utilise la police pirulen pour afficher et permettre à l'utilisateur de mettre à niveau son vaisseau dans le jeu.
*/
using System;
using System.Linq;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;
using aqua;

namespace galdanix {
    /**
    * \class ShopScreen
    * \~english
    * \brief The class uses the Sce.PlayStation.HighLevel.UIlibrary  to display the shop upgrade screen and allows the user to do so.
    * \~french
    * \brief La classe utilise la bibliothèque Sce.PlayStation.HighLevel.UI pour afficher l'écran de mise à niveau du SHOP et permet à l'utilisateur de le faire
    */
    public class ShopScreen : Scene
    {   string selectedUpgrade_ = ""; /*!<\~english selected upgrade \~french mise à niveau sélectionnée*/

        //UI widgets
        private Panel bgPanel_;
        /// <summary>
        /// Background image for the shop area; it is added to mainPanel_ before the buttons, so it
        /// is drawn behind them.
        /// </summary>
        private ImageBox bgOutlineImage_;
        /// <summary>
        /// The ten upgrade buttons sit in two rows of five. Each one's Name is set to its own field
        /// name, and handleUpgradeButtons and handleBuyButton match on that string.
        /// </summary>
        private Button thiefShieldButton_;
        private Button densityButton_;
        private Button dexterityButton_;
        private Button redBarrierPassButton_;
        private Button greenBarrierPassButton_;
        private Button skinsButton_;
        private Button accelerationButton_;
        private Button boostButton_;
        private Button yellowBarrierPassButton_;
        private Button blueBarrierPassButton_;
        /// <summary>
        /// Each upgrade has a cost label and a level label. The horizontal layout places them over
        /// the bottom strip of that upgrade's button.
        /// </summary>
        private Label thiefShieldCostValue_;
        private Label thiefShieldLevelValue_;
        private Label densityCostValue_;
        private Label densityLevelValue_;
        private Label dexterityCostValue_;
        private Label dexterityLevelValue_;
        private Label redBarrierPassCostValue_;
        private Label redBarrierPassLevelValue_;
        private Label greenBarrierPassCostValue_;
        /// <summary>
        /// Despite its name, this label is the green pass's level/status label. It is grouped with
        /// the other level labels and shows "ACTIVE" when green is the permanent pass.
        /// </summary>
        private Label greenBarrierPassLevelCost_;
        private Label skinsCostValue_;
        private Label skinsLevelValue_;
        private Label accelerationLevelValue_;
        private Label accelerationCostValue_;
        private Label boostCostValue_;
        private Label boostLevelValue_;
        private Label yellowBarrierPassCostValue_;
        private Label yellowBarrierPassLevelValue_;
        private Label blueBarrierPassLevelValue_;
        private Label blueBarrierPassCostValue_;
        /// <summary>
        /// Shows the text for the currently selected upgrade. It is empty when nothing is selected.
        /// </summary>
        private Label upgradeDescriptionValue_;
        /// <summary>
        /// Shows the player's credit total, formatted by updatePriceAndLevelAmounts.
        /// </summary>
        private Label creditsAmountText_;
        private Button buyButton_;
        private Label shopLabel_;
        /// <summary>
        /// Holds the background image, buttons and labels as one layer above bgPanel_. The back
        /// button is not inside it; it is added straight to RootWidget.
        /// </summary>
        private Panel mainPanel_;
        private Button backButton_;

        /// <summary>
        /// Set by SetWidgetLayout and read by shown to choose between slide-in effects and simply
        /// making the widgets visible.
        /// </summary>
        private LayoutOrientation _currentLayoutOrientation;

        private ShopDialog m_shopDialog; /*!<\~english purchase result dialog \~french boîte de dialogue du résultat d'achat*/

        /// <summary>
        /// handleBuyButton reaches the dialog through this property, so assigning another dialog
        /// here changes where purchase results are shown.
        /// </summary>
        public ShopDialog ShopDialog { get { return m_shopDialog; } set { m_shopDialog = value; } }

        /// <summary>
        /// Order matters here. InitializeWidget must run first because every later step uses the
        /// widgets it creates. It also writes placeholder texts that the next steps replace.
        /// </summary>
        public ShopScreen() {
            InitializeWidget();
            
            //Add handlers
            backButton_.KeyEventReceived += backButtonPressed;
            // Every button gets the same key handler, so the Back key leaves the shop whichever
            // button holds focus, including the buy and upgrade buttons.
            buyButton_.KeyEventReceived += backButtonPressed;
            thiefShieldButton_.KeyEventReceived += backButtonPressed;
            densityButton_.KeyEventReceived += backButtonPressed;
            dexterityButton_.KeyEventReceived += backButtonPressed;
            redBarrierPassButton_.KeyEventReceived += backButtonPressed;
            greenBarrierPassButton_.KeyEventReceived += backButtonPressed;
            skinsButton_.KeyEventReceived += backButtonPressed;
            accelerationButton_.KeyEventReceived += backButtonPressed;
            boostButton_.KeyEventReceived += backButtonPressed;
            yellowBarrierPassButton_.KeyEventReceived += backButtonPressed;
            blueBarrierPassButton_.KeyEventReceived += backButtonPressed;

            //Add Event handlers
            backButton_.ButtonAction += handleBackButton;
            // Touch actions split three ways. Back leaves the shop, buy attempts the purchase, and
            // every upgrade button goes to one shared selection handler that tells them apart by
            // Name.
            buyButton_.ButtonAction += handleBuyButton;
            thiefShieldButton_.ButtonAction += handleUpgradeButtons;
            densityButton_.ButtonAction += handleUpgradeButtons;
            dexterityButton_.ButtonAction += handleUpgradeButtons;
            redBarrierPassButton_.ButtonAction += handleUpgradeButtons;
            greenBarrierPassButton_.ButtonAction += handleUpgradeButtons;
            skinsButton_.ButtonAction += handleUpgradeButtons;
            accelerationButton_.ButtonAction += handleUpgradeButtons;
            boostButton_.ButtonAction += handleUpgradeButtons;
            yellowBarrierPassButton_.ButtonAction += handleUpgradeButtons;
            blueBarrierPassButton_.ButtonAction += handleUpgradeButtons;

            // Clears the placeholder description written by UpdateLanguage, so the screen opens
            // with no upgrade described, matching the empty selectedUpgrade_.
            upgradeDescriptionValue_.Text = "";

            // Runs after InitializeWidget, so the pirulen font replaces the system font that
            // setupLabel gave these labels.
            setupUIFonts();

            // Overwrites UpdateLanguage's placeholder costs, levels and credits with the values
            // from UserData.Instance.
            updatePriceAndLevelAmounts();

            //Create message box for shop
            ShopDialog = new ShopDialog();
                        
            // The dialog is sized from the root widget. For a 960×544 root this gives 0.7×960 =
            // 672 by 0.5×544 = 272.
            ShopDialog.SetSize(RootWidget.Width * 0.7f, RootWidget.Height * 0.5f);

            // Showing hides the widgets and Shown slides them in. Hiding slides them out, and
            // Hidden disposes everything through cleanUp.
            Shown += shown;
            Showing += showing;
            Hiding += hiding;
            Hidden += cleanUp;
        }

        /// <summary>
        /// Runs on Hidden, after the slide-outs started in hiding. It disposes the dialog and each
        /// widget field the scene created.
        /// </summary>
        public void cleanUp(object sender, EventArgs e) {
            ShopDialog.Dispose();
            bgPanel_.Dispose();
            bgOutlineImage_.Dispose();
            thiefShieldButton_.Dispose();
            densityButton_.Dispose();
            dexterityButton_.Dispose();
            redBarrierPassButton_.Dispose();
            greenBarrierPassButton_.Dispose();
            skinsButton_.Dispose();
            accelerationButton_.Dispose();
            boostButton_.Dispose();
            yellowBarrierPassButton_.Dispose();
            blueBarrierPassButton_.Dispose();
            thiefShieldCostValue_.Dispose();
            thiefShieldLevelValue_.Dispose();
            densityCostValue_.Dispose();
            densityLevelValue_.Dispose();
            dexterityCostValue_.Dispose();
            dexterityLevelValue_.Dispose();
            redBarrierPassCostValue_.Dispose();
            redBarrierPassLevelValue_.Dispose();
            greenBarrierPassCostValue_.Dispose();
            greenBarrierPassLevelCost_.Dispose();
            skinsCostValue_.Dispose();
            skinsLevelValue_.Dispose();
            accelerationLevelValue_.Dispose();
            accelerationCostValue_.Dispose();
            boostCostValue_.Dispose();
            boostLevelValue_.Dispose();
            yellowBarrierPassCostValue_.Dispose();
            yellowBarrierPassLevelValue_.Dispose();
            blueBarrierPassLevelValue_.Dispose();
            blueBarrierPassCostValue_.Dispose();
            upgradeDescriptionValue_.Dispose();
            creditsAmountText_.Dispose();
            buyButton_.Dispose();
            shopLabel_.Dispose();
            mainPanel_.Dispose();
            backButton_.Dispose();
        }

        //Input handling methods

        private void backButtonPressed(object sender, KeyEventArgs e) { //When the back button is pressed...

            // Acts only on the release of the Back key. The matching key-down and all other keys
            // are ignored, so one press triggers one exit.
            if(e.KeyType == KeyType.Back && e.KeyEventType == KeyEventType.Up)
            {
                GameSoundManager.Instance.playSound("MenuBack");

                // The exit depends on the game state. In the level-selection state the shop asks,
                // by message, for the galaxy view; in any other state it replaces the scene with
                // the title screen.
                if (GameSystem.Instance.getCurrentStateId() == "LEVEL_SELECTION_STATE_ID")
                {
                    // The message carries the current scene's Title. When this scene is current,
                    // that is "ShopUpgradeScreen", set in UpdateLanguage.
                    UIMessage msg = new UIMessage(UIMessage.MessageType.SHOW_GALAXY, UISystem.CurrentScene.Title);
                    MessageSystem.Instance.postMessage(msg);
                }
                else
                {
                    //Changes scene to the front end title screen
                    UISystem.SetScene(new FrontEndTitleScreen(), new CrossFadeTransition(500, CrossFadeTransitionInterpolator.Linear));

                }
            }
            
        }

        /// <summary>
        /// Touch version of backButtonPressed, with the same sound and the same state-based choice
        /// between posting SHOW_GALAXY and cross-fading to the title screen over 500 ms.
        /// </summary>
        public void handleBackButton(object sender, TouchEventArgs e)
        { //When the Back Button is pressed...
            GameSoundManager.Instance.playSound("MenuBack");

            if (GameSystem.Instance.getCurrentStateId() == "LEVEL_SELECTION_STATE_ID") {
                UIMessage msg = new UIMessage(UIMessage.MessageType.SHOW_GALAXY, UISystem.CurrentScene.Title);
                MessageSystem.Instance.postMessage(msg);
            }
            else
            {
                UISystem.SetScene(new FrontEndTitleScreen(), new CrossFadeTransition(500, CrossFadeTransitionInterpolator.Linear));
            }
        }

        /// <summary>
        /// Tries to buy the upgrade recorded in selectedUpgrade_. It fills the dialog with the
        /// outcome, plays a sound chosen from that outcome, shows the dialog, refreshes the labels
        /// and saves the user data.
        /// </summary>
        public void handleBuyButton(object sender, TouchEventArgs e) { //When the Buy Button is pressed...
            
            //Reference to UserData
            UserData user = UserData.Instance;
            // The failure text is preset. Any branch that does not overwrite it, including too few
            // credits or no case matching, leaves "Purchase Failed" with the not-enough-credits
            // message.
            ShopDialog.setDialogTitle("Purchase Failed");
            ShopDialog.setDialogMessage("Not enough credits to purchase upgrade.");

            // selectedUpgrade_ holds the Name of the last upgrade button pressed, set by
            // handleUpgradeButtons. An empty selection matches no case.
            switch (selectedUpgrade_) {
                case "thiefShieldButton_":
                    // A purchase needs both checks to pass: the level is below its maximum and the
                    // credits cover the cost. For example, level 2 of max 3 with enough credits
                    // goes to level 3, and the next press lands in the maxed branch.
                    if (user.ShopThiefShieldUpgradeLevel < user.MaxShopThiefUpgradeLevel) {
                        // With too few credits nothing is deducted or changed, and the preset
                        // failure text stays.
                        if (user.Credits >= user.ThiefShieldUpgradeCost) {
                            // Credits are deducted before the level rises, so a successful buy
                            // always does both together.
                            user.removeCredits((uint)user.ThiefShieldUpgradeCost);
                            user.ShopThiefShieldUpgradeLevel++;
                            ShopDialog.setDialogTitle("Upgrade Purchased");
                            // The message reads the cost and level properties after the purchase,
                            // so it shows the level just reached.
                            ShopDialog.setDialogMessage("Upgrade Cost: " + user.ThiefShieldUpgradeCost + " c" +
                                "\nThief Shield Level Increased to " + user.ShopThiefShieldUpgradeLevel);
                        }
                    }
                    else {
                        ShopDialog.setDialogTitle("Upgrade Maxed");
                        ShopDialog.setDialogMessage("Stealer shield upgrade at maximum level.");
                    }
                    break;
                case "densityButton_":
                    if (user.ShopDensityUpgradeLevel < user.MaxShopDensityUpgradeLevel) {
                        if (user.Credits >= user.DensityUpgradeCost) {
                            user.removeCredits((uint)user.DensityUpgradeCost);
                            user.ShopDensityUpgradeLevel++;
                            ShopDialog.setDialogTitle("Upgrade Purchased");
                            ShopDialog.setDialogMessage("Upgrade Cost: " + user.DensityUpgradeCost + " c" +
                                "\nDensity Level Increased to " + user.ShopDensityUpgradeLevel);
                        }
                    }
                    else {
                        ShopDialog.setDialogTitle("Upgrade Maxed");
                        ShopDialog.setDialogMessage("Density upgrade at maximum level.");
                    }
                    break;
                case "dexterityButton_":
                    if (user.ShopDexterityUpgradeLevel < user.MaxShopDexterityUpgradeLevel) {
                        if (user.Credits >= user.DexterityUpgradeCost) {
                            user.removeCredits((uint)user.DexterityUpgradeCost);
                            user.ShopDexterityUpgradeLevel++;
                            ShopDialog.setDialogTitle("Upgrade Purchased");
                            ShopDialog.setDialogMessage("Upgrade Cost: " + user.DexterityUpgradeCost + " c" +
                                "\nDexterity level Increased to " + user.ShopDexterityUpgradeLevel);
                        }
                    }
                    else {
                        ShopDialog.setDialogTitle("Upgrade Maxed");
                        ShopDialog.setDialogMessage("Dexterity upgrade at maximum level.");
                    }
                    break;
                case "redBarrierPassButton_":
                    // The barrier passes share one permanent slot, PermanentBarrierPass. Only
                    // buying the colour already active is refused, so buying a different colour
                    // charges its cost and replaces the current pass.
                    if (user.PermanentBarrierPass != Barrier.ColourType.RED) { //If not already purchased
                        if (user.Credits >= user.RedBarrierPassUpgradeCost) {
                            user.removeCredits((uint)user.RedBarrierPassUpgradeCost);
                            user.setPermanentPass(Barrier.ColourType.RED);
                            // Marks red as active and blanks the other three pass labels, since
                            // only one pass can be permanent. updatePriceAndLevelAmounts rewrites
                            // these labels again at the end of the handler.
                            redBarrierPassLevelValue_.Text = "Active";
                            greenBarrierPassLevelCost_.Text = "";
                            blueBarrierPassLevelValue_.Text = "";
                            yellowBarrierPassLevelValue_.Text = "";
                            ShopDialog.setDialogTitle("Upgrade Purchased");
                            ShopDialog.setDialogMessage("Red barrier pass applied.");
                        }
                    }
                    else {
                        // The failure title is set again here, because this branch has its own
                        // message instead of the preset one about credits.
                        ShopDialog.setDialogTitle("Purchase Failed");
                        ShopDialog.setDialogMessage("Barrier upgrade already active.");
                    }
                    break;
                case "greenBarrierPassButton_":
                    if (user.PermanentBarrierPass != Barrier.ColourType.GREEN) { //If not already purchased
                        if (user.Credits >= user.GreenBarrierPassUpgradeCost) {
                            user.removeCredits((uint)user.GreenBarrierPassUpgradeCost);
                            user.setPermanentPass(Barrier.ColourType.GREEN);
                            redBarrierPassLevelValue_.Text = "";
                            greenBarrierPassLevelCost_.Text = "Active";
                            blueBarrierPassLevelValue_.Text = "";
                            yellowBarrierPassLevelValue_.Text = "";
                            ShopDialog.setDialogTitle("Upgrade Purchased");
                            ShopDialog.setDialogMessage("Green barrier pass applied.");
                        }
                    }
                    else {
                        ShopDialog.setDialogTitle("Purchase Failed"); 
                        ShopDialog.setDialogMessage("Barrier upgrade already active.");
                    }
                    break;
                case "skinsButton_":
                    // Unlike the other upgrades, the skin level is read and incremented through
                    // user.ActualData rather than a property on UserData.
                    if (user.ActualData.ShopSkinLevel < user.MaxShopSkinsUpgradeLevel) {
                        if (user.Credits >= user.SkinsCost) {
                            user.removeCredits((uint)user.SkinsCost);
                            user.ActualData.ShopSkinLevel++;
                            ShopDialog.setDialogTitle("Upgrade Purchased");
                            ShopDialog.setDialogMessage("Upgrade Cost: " + user.SkinsCost + " c" +
                                "\nNew ship skin now available.");
                        }
                    }
                    else {
                        ShopDialog.setDialogTitle("Upgrade Maxed");
                        ShopDialog.setDialogMessage("All skins have been bought.");
                    }
                    break;
                case "accelerationButton_":
                    if (user.ShopAccelerationUpgradeLevel < user.MaxShopAccelerationUpgradeLevel) {
                        if (user.Credits >= user.AccelerationUpgradeCost) {
                            user.removeCredits((uint)user.AccelerationUpgradeCost);
                            user.ShopAccelerationUpgradeLevel++;
                            ShopDialog.setDialogTitle("Upgrade Purchased");
                            ShopDialog.setDialogMessage("Upgrade Cost: " + user.AccelerationUpgradeCost + " c" +
                                "\nAcceleration level Increased to " + user.ShopAccelerationUpgradeLevel);
                        }
                    }
                    else {
                        ShopDialog.setDialogTitle("Upgrade Maxed");
                        ShopDialog.setDialogMessage("Acceleration upgrade at maximum level.");
                    }
                    break;
                case "boostButton_":
                    if (user.ShopBoostUpgradeLevel < user.MaxShopBoostUpgradeLevel) {
                        if (user.Credits >= user.BoostUpgradeCost) {
                            user.removeCredits((uint)user.BoostUpgradeCost);
                            user.ShopBoostUpgradeLevel++;
                            ShopDialog.setDialogTitle("Upgrade Purchased");
                            ShopDialog.setDialogMessage("Upgrade Cost: " + user.BoostUpgradeCost + " c" +
                                "\nBoost level Increased to " + user.ShopBoostUpgradeLevel);
                        }
                    }
                    else {
                        ShopDialog.setDialogTitle("Upgrade Maxed");
                        ShopDialog.setDialogMessage("Boost upgrade at maximum level.");
                    }
                    break;
                case "yellowBarrierPassButton_":
                    if (user.PermanentBarrierPass != Barrier.ColourType.YELLOW) { //If not already purchased
                        if (user.Credits >= user.YellowBarrierPassUpgradeCost) {
                            user.removeCredits((uint)user.YellowBarrierPassUpgradeCost);
                            user.setPermanentPass(Barrier.ColourType.YELLOW);
                            redBarrierPassLevelValue_.Text = "";
                            greenBarrierPassLevelCost_.Text = "";
                            blueBarrierPassLevelValue_.Text = "";
                            yellowBarrierPassLevelValue_.Text = "Active";
                            ShopDialog.setDialogTitle("Upgrade Purchased");
                            ShopDialog.setDialogMessage("Yellow barrier pass applied.");
                        }
                    }
                    else {
                        ShopDialog.setDialogTitle("Purchase Failed"); 
                        ShopDialog.setDialogMessage("Barrier upgrade already active.");
                    }
                    break;
                case "blueBarrierPassButton_":
                    if (user.PermanentBarrierPass != Barrier.ColourType.BLUE) { //If not already purchased
                        if (user.Credits >= user.BlueBarrierPassUpgradeCost) {
                            user.removeCredits((uint)user.BlueBarrierPassUpgradeCost);
                            user.setPermanentPass(Barrier.ColourType.BLUE);
                            redBarrierPassLevelValue_.Text = "";
                            greenBarrierPassLevelCost_.Text = "";
                            blueBarrierPassLevelValue_.Text = "Active";
                            yellowBarrierPassLevelValue_.Text = "";
                            ShopDialog.setDialogTitle("Upgrade Purchased");
                            ShopDialog.setDialogMessage("Blue barrier pass applied.");
                        }
                    }
                    else {
                        ShopDialog.setDialogTitle("Purchase Failed");
                        ShopDialog.setDialogMessage("Barrier upgrade already active.");
                    }
                    break;
            }

            // The sound is chosen by comparing the dialog title to "Upgrade Purchased", so
            // changing that title text in the success branches also changes which sound plays.
            if (ShopDialog.getDialogTitle() == "Upgrade Purchased")
                GameSoundManager.Instance.playSound("Teleport");
            else
                GameSoundManager.Instance.playSound("CreditsLose");

            // The dialog is shown whatever the outcome. The labels are refreshed and the data
            // saved on every press, whether or not anything was bought.
            ShopDialog.Show();
            updatePriceAndLevelAmounts();
            SaveDataUtility.Instance.saveData();
        }

        /// <summary>
        /// Records which upgrade is selected and shows its description. Only one button is disabled
        /// at a time, and the disabled button marks the selection.
        /// </summary>
        public void handleUpgradeButtons(object sender, TouchEventArgs e) { //When an upgrade button is pressed...
            // The cast assumes the sender is a Widget, which holds because only the ten upgrade
            // buttons are wired to this handler.
            Widget widget = (Widget)sender;
            switch (widget.Name) { //Determine which button was pressed
                case "thiefShieldButton_":
                    // enableAllButtons clears selectedUpgrade_ and the description, so it must run
                    // before the new values are set in each case.
                    enableAllButtons();
                    // A disabled upgrade button shows its "on" image, because setupUpgradeButton
                    // uses that image for the disabled state. The selected upgrade therefore stays
                    // highlighted.
                    thiefShieldButton_.Enabled = false;
                    upgradeDescriptionValue_.Text = "Reduces the amount of credits taken by stealers.";
                    selectedUpgrade_ = "thiefShieldButton_";
                    break;
                case "densityButton_":
                    enableAllButtons();
                    densityButton_.Enabled = false;
                    upgradeDescriptionValue_.Text = "Reduces the penalty of collisions.";
                    selectedUpgrade_ = "densityButton_";
                    break;
                case "dexterityButton_":
                    enableAllButtons();
                    dexterityButton_.Enabled = false;
                    upgradeDescriptionValue_.Text = "Enhance lane switching speed.";
                    selectedUpgrade_ = "dexterityButton_";
                    break;
                case "redBarrierPassButton_":
                    enableAllButtons();
                    redBarrierPassButton_.Enabled = false;
                    upgradeDescriptionValue_.Text = "Red barrier protection.";
                    selectedUpgrade_ = "redBarrierPassButton_";
                    break;
                case "greenBarrierPassButton_":
                    enableAllButtons();
                    greenBarrierPassButton_.Enabled = false;
                    upgradeDescriptionValue_.Text = "Green barrier protection.";
                    selectedUpgrade_ = "greenBarrierPassButton_";
                    break;
                case "skinsButton_":
                    enableAllButtons();
                    skinsButton_.Enabled = false;
                    upgradeDescriptionValue_.Text = "Purchase new ship skins.";
                    selectedUpgrade_ = "skinsButton_";
                    break;
                case "accelerationButton_":
                    enableAllButtons();
                    accelerationButton_.Enabled = false;
                    upgradeDescriptionValue_.Text = "Acceleration increase upgrade.";
                    selectedUpgrade_ = "accelerationButton_";
                    break;
                case "boostButton_":
                    enableAllButtons();
                    boostButton_.Enabled = false;
                    upgradeDescriptionValue_.Text = "Ship speed upgrade.";
                    selectedUpgrade_ = "boostButton_";
                    break;
                case "yellowBarrierPassButton_":
                    enableAllButtons();
                    yellowBarrierPassButton_.Enabled = false;
                    upgradeDescriptionValue_.Text = "Yellow barrier protection.";
                    selectedUpgrade_ = "yellowBarrierPassButton_";
                    break;
                case "blueBarrierPassButton_":
                    enableAllButtons();
                    blueBarrierPassButton_.Enabled = false;
                    upgradeDescriptionValue_.Text = "Blue barrier protection.";
                    selectedUpgrade_ = "blueBarrierPassButton_";
                    break;
            }

            // Plays on every upgrade press, whether or not the Name matched a case.
            GameSoundManager.Instance.playSound("CreditsReceive");
        }

        //Scene transition methods

        private Widget[] animatedWidgets() { //Widgets that are hidden before the scene appears
            // Lists the widgets that showing hides and shown reveals: the ten upgrade buttons,
            // their twenty labels, the description, credits, buy, back and shop-title widgets. The
            // backgrounds and panels are not in the list, so they stay visible throughout.
            return new Widget[] {
                thiefShieldButton_, densityButton_, dexterityButton_, redBarrierPassButton_, greenBarrierPassButton_,
                skinsButton_, accelerationButton_, boostButton_, yellowBarrierPassButton_, blueBarrierPassButton_,
                thiefShieldCostValue_, thiefShieldLevelValue_, densityCostValue_, densityLevelValue_,
                dexterityCostValue_, dexterityLevelValue_, redBarrierPassCostValue_, redBarrierPassLevelValue_,
                greenBarrierPassCostValue_, greenBarrierPassLevelCost_, skinsCostValue_, skinsLevelValue_,
                accelerationLevelValue_, accelerationCostValue_, boostCostValue_, boostLevelValue_,
                yellowBarrierPassCostValue_, yellowBarrierPassLevelValue_, blueBarrierPassLevelValue_, blueBarrierPassCostValue_,
                upgradeDescriptionValue_, creditsAmountText_, buyButton_, backButton_, shopLabel_
            };
        }

        /// <summary>
        /// Hides the widgets before the scene appears, so they do not flash at their final
        /// positions before the slide-in effects start.
        /// </summary>
        private void showing(object sender, EventArgs e) { //Hide widgets before they slide in
            foreach (Widget widget in animatedWidgets())
                widget.Visible = false;
        }

        private void shown(object sender, EventArgs e) {
            // In the vertical layout there are no slide effects, so the widgets hidden in showing
            // are simply made visible again.
            if (_currentLayoutOrientation == LayoutOrientation.Vertical) {
                foreach (Widget widget in animatedWidgets())
                    widget.Visible = true;
            }
            else {
                //Top row slides down
                slideIn(thiefShieldButton_, FourWayDirection.Down, 400);
                // Within each row the duration grows by 100 per column, from 400 to 800. All
                // effects start together, so left columns settle first and the row fills in from
                // left to right.
                slideIn(thiefShieldCostValue_, FourWayDirection.Down, 400);
                slideIn(thiefShieldLevelValue_, FourWayDirection.Down, 400);
                slideIn(densityButton_, FourWayDirection.Down, 500);
                slideIn(densityCostValue_, FourWayDirection.Down, 500);
                slideIn(densityLevelValue_, FourWayDirection.Down, 500);
                slideIn(dexterityButton_, FourWayDirection.Down, 600);
                slideIn(dexterityCostValue_, FourWayDirection.Down, 600);
                slideIn(dexterityLevelValue_, FourWayDirection.Down, 600);
                slideIn(redBarrierPassButton_, FourWayDirection.Down, 700);
                slideIn(redBarrierPassCostValue_, FourWayDirection.Down, 700);
                slideIn(redBarrierPassLevelValue_, FourWayDirection.Down, 700);
                slideIn(greenBarrierPassButton_, FourWayDirection.Down, 800);
                slideIn(greenBarrierPassCostValue_, FourWayDirection.Down, 800);
                slideIn(greenBarrierPassLevelCost_, FourWayDirection.Down, 800);

                //Bottom row slides up
                slideIn(skinsButton_, FourWayDirection.Up, 400);
                slideIn(skinsCostValue_, FourWayDirection.Up, 400);
                slideIn(skinsLevelValue_, FourWayDirection.Up, 400);
                slideIn(accelerationButton_, FourWayDirection.Up, 500);
                slideIn(accelerationLevelValue_, FourWayDirection.Up, 500);
                slideIn(accelerationCostValue_, FourWayDirection.Up, 500);
                slideIn(boostButton_, FourWayDirection.Up, 600);
                slideIn(boostCostValue_, FourWayDirection.Up, 600);
                slideIn(boostLevelValue_, FourWayDirection.Up, 600);
                slideIn(yellowBarrierPassButton_, FourWayDirection.Up, 700);
                slideIn(yellowBarrierPassCostValue_, FourWayDirection.Up, 700);
                slideIn(yellowBarrierPassLevelValue_, FourWayDirection.Up, 700);
                slideIn(blueBarrierPassButton_, FourWayDirection.Up, 800);
                slideIn(blueBarrierPassLevelValue_, FourWayDirection.Up, 800);
                slideIn(blueBarrierPassCostValue_, FourWayDirection.Up, 800);

                // The buy button, back button, description, credits and shop title come in from
                // the sides and bottom, with durations of 600 and 700.
                slideIn(buyButton_, FourWayDirection.Left, 700);
                slideIn(backButton_, FourWayDirection.Up, 700);
                slideIn(upgradeDescriptionValue_, FourWayDirection.Up, 600);
                slideIn(creditsAmountText_, FourWayDirection.Left, 600);
                slideIn(shopLabel_, FourWayDirection.Right, 600);
            }

            // Putting focus on the back button gives key events a target right away, so the Back
            // key reaches backButtonPressed before the user touches anything.
            backButton_.SetFocus(true);
            UISystem.FocusActive = false;
        }

        /// <summary>
        /// Mirrors shown in reverse directions: the top row leaves upward, the bottom row downward
        /// and the side widgets sideways. The same 400–800 durations per column are used. cleanUp
        /// runs later on Hidden.
        /// </summary>
        private void hiding(object sender, EventArgs e) {
            //Top row slides up
            slideOut(thiefShieldButton_, FourWayDirection.Up, 400);
            slideOut(thiefShieldCostValue_, FourWayDirection.Up, 400);
            slideOut(thiefShieldLevelValue_, FourWayDirection.Up, 400);
            slideOut(densityButton_, FourWayDirection.Up, 500);
            slideOut(densityCostValue_, FourWayDirection.Up, 500);
            slideOut(densityLevelValue_, FourWayDirection.Up, 500);
            slideOut(dexterityButton_, FourWayDirection.Up, 600);
            slideOut(dexterityCostValue_, FourWayDirection.Up, 600);
            slideOut(dexterityLevelValue_, FourWayDirection.Up, 600);
            slideOut(redBarrierPassButton_, FourWayDirection.Up, 700);
            slideOut(redBarrierPassCostValue_, FourWayDirection.Up, 700);
            slideOut(redBarrierPassLevelValue_, FourWayDirection.Up, 700);
            slideOut(greenBarrierPassButton_, FourWayDirection.Up, 800);
            slideOut(greenBarrierPassCostValue_, FourWayDirection.Up, 800);
            slideOut(greenBarrierPassLevelCost_, FourWayDirection.Up, 800);

            //Bottom row slides down
            slideOut(skinsButton_, FourWayDirection.Down, 400);
            slideOut(skinsCostValue_, FourWayDirection.Down, 400);
            slideOut(skinsLevelValue_, FourWayDirection.Down, 400);
            slideOut(accelerationButton_, FourWayDirection.Down, 500);
            slideOut(accelerationLevelValue_, FourWayDirection.Down, 500);
            slideOut(accelerationCostValue_, FourWayDirection.Down, 500);
            slideOut(boostButton_, FourWayDirection.Down, 600);
            slideOut(boostCostValue_, FourWayDirection.Down, 600);
            slideOut(boostLevelValue_, FourWayDirection.Down, 600);
            slideOut(yellowBarrierPassButton_, FourWayDirection.Down, 700);
            slideOut(yellowBarrierPassCostValue_, FourWayDirection.Down, 700);
            slideOut(yellowBarrierPassLevelValue_, FourWayDirection.Down, 700);
            slideOut(blueBarrierPassButton_, FourWayDirection.Down, 800);
            slideOut(blueBarrierPassLevelValue_, FourWayDirection.Down, 800);
            slideOut(blueBarrierPassCostValue_, FourWayDirection.Down, 800);

            // Durations here match those of the slide-ins.
            slideOut(buyButton_, FourWayDirection.Right, 700);
            slideOut(backButton_, FourWayDirection.Right, 700);
            slideOut(upgradeDescriptionValue_, FourWayDirection.Right, 600);
            slideOut(creditsAmountText_, FourWayDirection.Right, 600);
            slideOut(shopLabel_, FourWayDirection.Left, 600);
        }

        /// <summary>
        /// Starts a one-off slide-in effect for one widget. The effect is not kept, so it cannot be
        /// stopped from here.
        /// </summary>
        private static void slideIn(Widget widget, FourWayDirection direction, float time) {
            SlideInEffect effect = new SlideInEffect();
            effect.Widget = widget;
            effect.MoveDirection = direction;
            effect.Time = time;
            effect.Start();
        }

        /// <summary>
        /// Counterpart of slideIn, using SlideOutEffect with the same direction and duration
        /// arguments.
        /// </summary>
        private static void slideOut(Widget widget, FourWayDirection direction, float time) {
            SlideOutEffect effect = new SlideOutEffect();
            effect.Widget = widget;
            effect.MoveDirection = direction;
            effect.Time = time;
            effect.Start();
        }

        //Display methods

        private void setupUIFonts() { //Apply the pirulen font to the shop text
            // One 17-point bold pirulen font instance is shared by every value label and the
            // description. This replaces the system fonts set during InitializeWidget.
            UIFont valueFont = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 17, FontStyle.Bold);
            Label[] valueLabels = {
                thiefShieldCostValue_, thiefShieldLevelValue_, densityCostValue_, densityLevelValue_,
                dexterityCostValue_, dexterityLevelValue_, redBarrierPassCostValue_, redBarrierPassLevelValue_,
                greenBarrierPassCostValue_, greenBarrierPassLevelCost_, skinsCostValue_, skinsLevelValue_,
                accelerationLevelValue_, accelerationCostValue_, boostCostValue_, boostLevelValue_,
                yellowBarrierPassCostValue_, yellowBarrierPassLevelValue_, blueBarrierPassLevelValue_, blueBarrierPassCostValue_,
                upgradeDescriptionValue_
            };
            foreach (Label label in valueLabels)
                label.Font = valueFont;

            // The credits label gets a larger 19-point pirulen font. The shop title reuses that
            // same font object.
            creditsAmountText_.Font = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 19, FontStyle.Bold);
            shopLabel_.Font = creditsAmountText_.Font;
        }

        /// <summary>
        /// Rebuilds every cost, level, pass-status and credit text from UserData.Instance. It is
        /// called in the constructor and after each buy attempt.
        /// </summary>
        private void updatePriceAndLevelAmounts() { //Refresh costs, levels and credits from the user data
            UserData user = UserData.Instance;

            thiefShieldCostValue_.Text = user.ThiefShieldUpgradeCost.ToString();
            densityCostValue_.Text = user.DensityUpgradeCost.ToString();
            dexterityCostValue_.Text = user.DexterityUpgradeCost.ToString();
            redBarrierPassCostValue_.Text = user.RedBarrierPassUpgradeCost.ToString();
            greenBarrierPassCostValue_.Text = user.GreenBarrierPassUpgradeCost.ToString();
            skinsCostValue_.Text = user.SkinsCost.ToString();
            accelerationCostValue_.Text = user.AccelerationUpgradeCost.ToString();
            boostCostValue_.Text = user.BoostUpgradeCost.ToString();
            yellowBarrierPassCostValue_.Text = user.YellowBarrierPassUpgradeCost.ToString();
            blueBarrierPassCostValue_.Text = user.BlueBarrierPassUpgradeCost.ToString();

            // Levels are shown as current over maximum. For example, level 2 with a maximum of 3
            // gives "2/3".
            thiefShieldLevelValue_.Text = user.ShopThiefShieldUpgradeLevel + "/" + user.MaxShopThiefUpgradeLevel;
            densityLevelValue_.Text = user.ShopDensityUpgradeLevel + "/" + user.MaxShopDensityUpgradeLevel;
            dexterityLevelValue_.Text = user.ShopDexterityUpgradeLevel + "/" + user.MaxShopDexterityUpgradeLevel;
            skinsLevelValue_.Text = user.ActualData.ShopSkinLevel + "/" + user.MaxShopSkinsUpgradeLevel;
            accelerationLevelValue_.Text = user.ShopAccelerationUpgradeLevel + "/" + user.MaxShopAccelerationUpgradeLevel;
            boostLevelValue_.Text = user.ShopBoostUpgradeLevel + "/" + user.MaxShopBoostUpgradeLevel;

            // The four pass labels are blanked first, so that at most one of them shows "ACTIVE".
            redBarrierPassLevelValue_.Text = "";
            greenBarrierPassLevelCost_.Text = "";
            blueBarrierPassLevelValue_.Text = "";
            yellowBarrierPassLevelValue_.Text = "";

            // Only the colour matching PermanentBarrierPass is marked. Any other value leaves all
            // four labels blank.
            if (user.PermanentBarrierPass == Barrier.ColourType.RED)
                redBarrierPassLevelValue_.Text = "ACTIVE";
            else if (user.PermanentBarrierPass == Barrier.ColourType.GREEN)
                greenBarrierPassLevelCost_.Text = "ACTIVE";
            else if (user.PermanentBarrierPass == Barrier.ColourType.BLUE)
                blueBarrierPassLevelValue_.Text = "ACTIVE";
            else if (user.PermanentBarrierPass == Barrier.ColourType.YELLOW)
                yellowBarrierPassLevelValue_.Text = "ACTIVE";

            // Credits are read from ActualData here, while the buy checks use user.Credits.
            int credits = user.ActualData.Credits;
            // The custom format groups digits and always keeps one digit. 1234567 becomes
            // "1,234,567" and 0 becomes "0", with the group separator depending on the current
            // culture.
            creditsAmountText_.Text = "Total Credits: " + credits.ToString("###,###,###0");
        }

        /// <summary>
        /// Resets the selection: it empties the description and selectedUpgrade_ and re-enables all
        /// ten upgrade buttons. handleUpgradeButtons then disables the newly chosen one.
        /// </summary>
        private void enableAllButtons() { //Clear the current selection
            upgradeDescriptionValue_.Text = "";
            selectedUpgrade_ = "";
            thiefShieldButton_.Enabled = true;
            densityButton_.Enabled = true;
            dexterityButton_.Enabled = true;
            redBarrierPassButton_.Enabled = true;
            greenBarrierPassButton_.Enabled = true;
            skinsButton_.Enabled = true;
            accelerationButton_.Enabled = true;
            boostButton_.Enabled = true;
            yellowBarrierPassButton_.Enabled = true;
            blueBarrierPassButton_.Enabled = true;
        }

        //Widget layout

        private void InitializeWidget() {
            // The screen is always built in the horizontal layout. SetWidgetLayout is public, so
            // the layout can be switched afterwards.
            InitializeWidget(LayoutOrientation.Horizontal);
        }

        /// <summary>
        /// Creates every widget, styles it, builds the widget tree, applies the layout and fills
        /// the placeholder texts. The constructor relies on all widget fields being set once this
        /// returns.
        /// </summary>
        private void InitializeWidget(LayoutOrientation orientation) {
            // Each Name is the field's own name. handleUpgradeButtons and handleBuyButton compare
            // against these exact strings, so a rename must be made in all three places.
            bgPanel_ = new Panel { Name = "bgPanel_" };
            bgOutlineImage_ = new ImageBox { Name = "bgOutlineImage_" };
            thiefShieldButton_ = new Button { Name = "thiefShieldButton_" };
            densityButton_ = new Button { Name = "densityButton_" };
            dexterityButton_ = new Button { Name = "dexterityButton_" };
            redBarrierPassButton_ = new Button { Name = "redBarrierPassButton_" };
            greenBarrierPassButton_ = new Button { Name = "greenBarrierPassButton_" };
            skinsButton_ = new Button { Name = "skinsButton_" };
            accelerationButton_ = new Button { Name = "accelerationButton_" };
            boostButton_ = new Button { Name = "boostButton_" };
            yellowBarrierPassButton_ = new Button { Name = "yellowBarrierPassButton_" };
            blueBarrierPassButton_ = new Button { Name = "blueBarrierPassButton_" };
            thiefShieldCostValue_ = new Label { Name = "thiefShieldCostValue_" };
            thiefShieldLevelValue_ = new Label { Name = "thiefShieldLevelValue_" };
            densityCostValue_ = new Label { Name = "densityCostValue_" };
            densityLevelValue_ = new Label { Name = "densityLevelValue_" };
            dexterityCostValue_ = new Label { Name = "dexterityCostValue_" };
            dexterityLevelValue_ = new Label { Name = "dexterityLevelValue_" };
            redBarrierPassCostValue_ = new Label { Name = "redBarrierPassCostValue_" };
            redBarrierPassLevelValue_ = new Label { Name = "redBarrierPassLevelValue_" };
            greenBarrierPassCostValue_ = new Label { Name = "greenBarrierPassCostValue_" };
            greenBarrierPassLevelCost_ = new Label { Name = "greenBarrierPassLevelCost_" };
            skinsCostValue_ = new Label { Name = "skinsCostValue_" };
            skinsLevelValue_ = new Label { Name = "skinsLevelValue_" };
            accelerationLevelValue_ = new Label { Name = "accelerationLevelValue_" };
            accelerationCostValue_ = new Label { Name = "accelerationCostValue_" };
            boostCostValue_ = new Label { Name = "boostCostValue_" };
            boostLevelValue_ = new Label { Name = "boostLevelValue_" };
            yellowBarrierPassCostValue_ = new Label { Name = "yellowBarrierPassCostValue_" };
            yellowBarrierPassLevelValue_ = new Label { Name = "yellowBarrierPassLevelValue_" };
            blueBarrierPassLevelValue_ = new Label { Name = "blueBarrierPassLevelValue_" };
            blueBarrierPassCostValue_ = new Label { Name = "blueBarrierPassCostValue_" };
            upgradeDescriptionValue_ = new Label { Name = "upgradeDescriptionValue_" };
            creditsAmountText_ = new Label { Name = "creditsAmountText_" };
            buyButton_ = new Button { Name = "buyButton_" };
            shopLabel_ = new Label { Name = "shopLabel_" };
            mainPanel_ = new Panel { Name = "mainPanel_" };
            backButton_ = new Button { Name = "backButton_" };

            //Background
            bgPanel_.BackgroundColor = new UIColor(0f, 0f, 0f, 0.6f);
            // Clipping keeps anything outside the panel's bounds from drawing, which matters while
            // widgets slide in from off screen.
            bgPanel_.Clip = true;
            // Background artwork for the shop area. The horizontal layout places it at 741×381.
            bgOutlineImage_.Image = new ImageAsset("/Application/assets/Shop/shop_bg_740x353.png");

            //Upgrade buttons
            setupUpgradeButton(thiefShieldButton_, "shield");
            setupUpgradeButton(densityButton_, "density");
            setupUpgradeButton(dexterityButton_, "dex");
            setupUpgradeButton(redBarrierPassButton_, "barrier_red");
            setupUpgradeButton(greenBarrierPassButton_, "barrier_green");
            setupUpgradeButton(skinsButton_, "skins");
            setupUpgradeButton(accelerationButton_, "accel");
            setupUpgradeButton(boostButton_, "boost");
            setupUpgradeButton(yellowBarrierPassButton_, "barrier_yellow");
            setupUpgradeButton(blueBarrierPassButton_, "barrier_blue");

            //Cost and level labels
            UIColor black = new UIColor(0f, 0f, 0f, 1f);
            // Cost and level labels use black text, while the description, credits and title use
            // white.
            UIColor white = new UIColor(1f, 1f, 1f, 1f);
            Label[] costLabels = {
                thiefShieldCostValue_, densityCostValue_, dexterityCostValue_, redBarrierPassCostValue_, greenBarrierPassCostValue_,
                skinsCostValue_, accelerationCostValue_, boostCostValue_, yellowBarrierPassCostValue_, blueBarrierPassCostValue_
            };
            Label[] levelLabels = {
                thiefShieldLevelValue_, densityLevelValue_, dexterityLevelValue_, redBarrierPassLevelValue_, greenBarrierPassLevelCost_,
                skinsLevelValue_, accelerationLevelValue_, boostLevelValue_, yellowBarrierPassLevelValue_, blueBarrierPassLevelValue_
            };
            // Cost labels keep the default alignment, while level labels are right-aligned. This
            // puts each pair at the two ends of its strip.
            foreach (Label label in costLabels)
                setupLabel(label, black, 16, LineBreak.Character);
            foreach (Label label in levelLabels) {
                setupLabel(label, black, 16, LineBreak.Character);
                label.HorizontalAlignment = HorizontalAlignment.Right;
            }

            // Word breaking lets the description wrap across its 52-pixel-high box in the
            // horizontal layout.
            setupLabel(upgradeDescriptionValue_, white, 15, LineBreak.Word);

            setupLabel(creditsAmountText_, white, 18, LineBreak.Word);
            // An overlong credit or title text ends in an ellipsis instead of spilling past its
            // box.
            creditsAmountText_.TextTrimming = TextTrimming.EllipsisCharacter;
            creditsAmountText_.HorizontalAlignment = HorizontalAlignment.Right;

            //Buy button
            buyButton_.TextColor = black;
            // The buy button's text font is set here, although no text is assigned to it in this
            // file.
            buyButton_.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            // The buy and back buttons pass null for the disabled image, so they get no disabled
            // background.
            setCustomImages(buyButton_, "/Application/assets/Shop/buy_off.png", "/Application/assets/Shop/buy_on.png", null);

            setupLabel(shopLabel_, white, 18, LineBreak.Word);
            shopLabel_.TextTrimming = TextTrimming.EllipsisCharacter;

            //Main panel
            mainPanel_.BackgroundColor = new UIColor(0.6f, 0.6f, 0.6f, 0f);
            // Its background colour has zero alpha, so the panel itself is invisible and only its
            // children draw.
            mainPanel_.Clip = true;
            // Children are drawn in the order added, so the background image goes first to sit
            // behind everything.
            mainPanel_.AddChildLast(bgOutlineImage_);
            mainPanel_.AddChildLast(thiefShieldButton_);
            mainPanel_.AddChildLast(densityButton_);
            mainPanel_.AddChildLast(dexterityButton_);
            mainPanel_.AddChildLast(redBarrierPassButton_);
            mainPanel_.AddChildLast(greenBarrierPassButton_);
            mainPanel_.AddChildLast(skinsButton_);
            mainPanel_.AddChildLast(accelerationButton_);
            mainPanel_.AddChildLast(boostButton_);
            mainPanel_.AddChildLast(yellowBarrierPassButton_);
            mainPanel_.AddChildLast(blueBarrierPassButton_);
            mainPanel_.AddChildLast(thiefShieldCostValue_);
            mainPanel_.AddChildLast(thiefShieldLevelValue_);
            mainPanel_.AddChildLast(densityCostValue_);
            mainPanel_.AddChildLast(densityLevelValue_);
            mainPanel_.AddChildLast(dexterityCostValue_);
            mainPanel_.AddChildLast(dexterityLevelValue_);
            mainPanel_.AddChildLast(redBarrierPassCostValue_);
            mainPanel_.AddChildLast(redBarrierPassLevelValue_);
            mainPanel_.AddChildLast(greenBarrierPassCostValue_);
            mainPanel_.AddChildLast(greenBarrierPassLevelCost_);
            mainPanel_.AddChildLast(skinsCostValue_);
            mainPanel_.AddChildLast(skinsLevelValue_);
            mainPanel_.AddChildLast(accelerationLevelValue_);
            mainPanel_.AddChildLast(accelerationCostValue_);
            mainPanel_.AddChildLast(boostCostValue_);
            mainPanel_.AddChildLast(boostLevelValue_);
            mainPanel_.AddChildLast(yellowBarrierPassCostValue_);
            mainPanel_.AddChildLast(yellowBarrierPassLevelValue_);
            mainPanel_.AddChildLast(blueBarrierPassLevelValue_);
            mainPanel_.AddChildLast(blueBarrierPassCostValue_);
            mainPanel_.AddChildLast(upgradeDescriptionValue_);
            mainPanel_.AddChildLast(creditsAmountText_);
            mainPanel_.AddChildLast(buyButton_);
            mainPanel_.AddChildLast(shopLabel_);

            //Back button
            backButton_.TextColor = black;
            backButton_.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
            setCustomImages(backButton_, "/Application/assets/back_button/back_button_blue.png", "/Application/assets/back_button/back_button_red.png", null);

            // The dimming bgPanel_ is added first, then the shop panel and then the back button,
            // so the back button draws on top.
            RootWidget.AddChildLast(bgPanel_);
            RootWidget.AddChildLast(mainPanel_);
            RootWidget.AddChildLast(backButton_);

            // The layout sets each widget's Visible to true through placeWidget. showing hides
            // them again just before the scene appears.
            SetWidgetLayout(orientation);

            // Writes the placeholder texts and the scene Title. Most of these are overwritten in
            // the constructor.
            UpdateLanguage();
        }

        /// <summary>
        /// Builds both image paths from one key. For example, "shield" gives
        /// "/Application/assets/Shop/shp_shield_off.png" and "shp_shield_on.png".
        /// </summary>
        private static void setupUpgradeButton(Button button, string imageName) {
            string offImage = "/Application/assets/Shop/shp_" + imageName + "_off.png";
            string onImage = "/Application/assets/Shop/shp_" + imageName + "_on.png";
            // The icon is removed so only the custom background images draw.
            button.IconImage = null;
            // The "on" image serves as both the pressed and the disabled background, which lets a
            // disabled (selected) button look pressed.
            setCustomImages(button, offImage, onImage, onImage);
        }

        /// <summary>
        /// Switches the button to custom style and installs its three background images. A null
        /// disabled path leaves that state without an image.
        /// </summary>
        private static void setCustomImages(Button button, string normalImage, string pressedImage, string disabledImage) {
            button.Style = ButtonStyle.Custom;
            // Zero nine-patch margins mean the whole image is scaled as one piece to the button's
            // size.
            button.CustomImage = new CustomButtonImageSettings {
                BackgroundNormalImage = new ImageAsset(normalImage),
                BackgroundPressedImage = new ImageAsset(pressedImage),
                BackgroundDisabledImage = disabledImage == null ? null : new ImageAsset(disabledImage),
                BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0)
            };
        }

        /// <summary>
        /// Gives a label its colour, a system font at the given size and its line-break mode.
        /// setupUIFonts later replaces the font on most value labels.
        /// </summary>
        private static void setupLabel(Label label, UIColor colour, int fontSize, LineBreak lineBreak) {
            label.TextColor = colour;
            label.Font = new UIFont(FontAlias.System, fontSize, FontStyle.Regular);
            label.LineBreak = lineBreak;
        }

        /// <summary>
        /// Sets position, size and anchors in one call, and also makes the widget visible.
        /// </summary>
        private static void placeWidget(Widget widget, float x, float y, float width, float height, Anchors anchors) {
            widget.SetPosition(x, y);
            widget.SetSize(width, height);
            widget.Anchors = anchors;
            widget.Visible = true;
        }

        /// <summary>
        /// Switches between a 544×960 portrait design and a 960×544 landscape design, places every
        /// widget for that design and records the orientation for shown.
        /// </summary>
        public void SetWidgetLayout(LayoutOrientation orientation) {
            if (orientation == LayoutOrientation.Vertical) {
                DesignWidth = 544;
                DesignHeight = 960;

                placeWidget(bgPanel_, 416, 177, 100, 100, Anchors.None);
                placeWidget(bgOutlineImage_, 104, 44, 200, 200, Anchors.None);
                placeWidget(thiefShieldButton_, 159, 73, 214, 56, Anchors.None);
                placeWidget(densityButton_, 97, 65, 214, 56, Anchors.None);
                placeWidget(dexterityButton_, 97, 65, 214, 56, Anchors.None);
                placeWidget(redBarrierPassButton_, 97, 65, 214, 56, Anchors.None);
                placeWidget(greenBarrierPassButton_, 97, 65, 214, 56, Anchors.None);
                placeWidget(skinsButton_, 78, 283, 214, 56, Anchors.None);
                placeWidget(accelerationButton_, 78, 263, 214, 56, Anchors.None);
                placeWidget(boostButton_, 78, 263, 214, 56, Anchors.None);
                placeWidget(yellowBarrierPassButton_, 78, 263, 214, 56, Anchors.None);
                placeWidget(blueBarrierPassButton_, 78, 263, 214, 56, Anchors.None);
                placeWidget(thiefShieldCostValue_, 78, 178, 214, 36, Anchors.None);
                placeWidget(thiefShieldLevelValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(densityCostValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(densityLevelValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(dexterityCostValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(dexterityLevelValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(redBarrierPassCostValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(redBarrierPassLevelValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(greenBarrierPassCostValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(greenBarrierPassLevelCost_, 78, 158, 214, 36, Anchors.None);
                placeWidget(skinsCostValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(skinsLevelValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(accelerationLevelValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(accelerationCostValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(boostCostValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(boostLevelValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(yellowBarrierPassCostValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(yellowBarrierPassLevelValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(blueBarrierPassLevelValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(blueBarrierPassCostValue_, 78, 158, 214, 36, Anchors.None);
                placeWidget(upgradeDescriptionValue_, 240, 376, 214, 36, Anchors.None);
                placeWidget(creditsAmountText_, 661, 23, 214, 36, Anchors.None);
                placeWidget(buyButton_, 52, 379, 214, 56, Anchors.None);
                placeWidget(shopLabel_, 661, 23, 214, 36, Anchors.None);
                placeWidget(mainPanel_, 523, -83, 100, 100, Anchors.None);
                placeWidget(backButton_, 52, 399, 214, 56, Anchors.None);
            }
            else {
                // Landscape design size, matching the 960×544 dimming panel below.
                DesignWidth = 960;
                DesignHeight = 544;

                // Anchored on all four edges, the dimming panel follows the scene's size.
                placeWidget(bgPanel_, 0, 0, 960, 544, Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right);
                placeWidget(bgOutlineImage_, 109, 50, 741, 381, Anchors.None);
                // The upgrade buttons form a grid: columns start near x 113, 259, 407, 554 and
                // 701, about 147 apart, and rows start at y 55 and 216. Each button is 144×155.
                placeWidget(thiefShieldButton_, 113, 55, 144, 155, Anchors.None);
                placeWidget(densityButton_, 259, 55, 144, 155, Anchors.None);
                placeWidget(dexterityButton_, 407, 55, 144, 155, Anchors.None);
                placeWidget(redBarrierPassButton_, 554, 55, 144, 155, Anchors.None);
                placeWidget(greenBarrierPassButton_, 701, 55, 144, 155, Anchors.None);
                placeWidget(skinsButton_, 113, 216, 144, 155, Anchors.None);
                placeWidget(accelerationButton_, 260, 216, 144, 155, Anchors.None);
                placeWidget(boostButton_, 407, 216, 144, 155, Anchors.None);
                placeWidget(yellowBarrierPassButton_, 554, 216, 144, 155, Anchors.None);
                placeWidget(blueBarrierPassButton_, 701, 216, 144, 155, Anchors.None);
                // Each cost label sits in the bottom strip of its button. 55 + 155 − 31 gives y
                // 179 for the top row, and 216 + 155 − 31 gives y 340 for the bottom row.
                placeWidget(thiefShieldCostValue_, 115, 179, 78, 31, Anchors.None);
                placeWidget(thiefShieldLevelValue_, 193, 179, 59, 31, Anchors.None);
                placeWidget(densityCostValue_, 264, 179, 78, 31, Anchors.None);
                placeWidget(densityLevelValue_, 342, 179, 59, 31, Anchors.None);
                placeWidget(dexterityCostValue_, 411, 179, 78, 31, Anchors.None);
                placeWidget(dexterityLevelValue_, 490, 179, 59, 31, Anchors.None);
                placeWidget(redBarrierPassCostValue_, 558, 179, 78, 31, Anchors.None);
                // The barrier pass level labels are wider, 94 against 59, which leaves room for
                // "ACTIVE".
                placeWidget(redBarrierPassLevelValue_, 601, 179, 94, 31, Anchors.None);
                placeWidget(greenBarrierPassCostValue_, 703, 179, 78, 31, Anchors.None);
                placeWidget(greenBarrierPassLevelCost_, 751, 179, 90, 31, Anchors.None);
                placeWidget(skinsCostValue_, 116, 340, 78, 31, Anchors.None);
                placeWidget(skinsLevelValue_, 194, 340, 59, 31, Anchors.None);
                placeWidget(accelerationLevelValue_, 342, 340, 59, 31, Anchors.None);
                placeWidget(accelerationCostValue_, 264, 340, 78, 31, Anchors.None);
                placeWidget(boostCostValue_, 411, 340, 78, 31, Anchors.None);
                placeWidget(boostLevelValue_, 490, 340, 59, 31, Anchors.None);
                placeWidget(yellowBarrierPassCostValue_, 557, 340, 78, 31, Anchors.None);
                placeWidget(yellowBarrierPassLevelValue_, 601, 340, 94, 31, Anchors.None);
                placeWidget(blueBarrierPassLevelValue_, 751, 340, 91, 31, Anchors.None);
                placeWidget(blueBarrierPassCostValue_, 703, 340, 78, 31, Anchors.None);
                // The description spans the area under the grid, to the left of the buy button.
                placeWidget(upgradeDescriptionValue_, 127, 375, 541, 52, Anchors.None);
                placeWidget(creditsAmountText_, 387, 13, 457, 36, Anchors.None);
                placeWidget(buyButton_, 625, 374, 256, 137, Anchors.None);
                placeWidget(shopLabel_, 127, 13, 179, 36, Anchors.None);
                placeWidget(mainPanel_, 0, 0, 960, 544, Anchors.None);
                // The back button starts at x −30, partly off screen. It is anchored to the
                // bottom-left corner, so it stays there if the scene is resized.
                placeWidget(backButton_, -30, 480, 256, 64, Anchors.Bottom | Anchors.Left);
            }

            // Recorded last, after all widgets are placed. shown reads it to decide whether to
            // slide.
            _currentLayoutOrientation = orientation;
        }

        /// <summary>
        /// Writes fixed placeholder texts and the scene Title. The cost, level, credit and
        /// description texts are later replaced by the constructor and updatePriceAndLevelAmounts.
        /// </summary>
        public void UpdateLanguage() {
            thiefShieldCostValue_.Text = "300";
            thiefShieldLevelValue_.Text = "1/3";
            densityCostValue_.Text = "300";
            densityLevelValue_.Text = "1/3";
            dexterityCostValue_.Text = "300";
            dexterityLevelValue_.Text = "1/3";
            redBarrierPassCostValue_.Text = "300";
            redBarrierPassLevelValue_.Text = "1/3";
            greenBarrierPassCostValue_.Text = "300";
            greenBarrierPassLevelCost_.Text = "1/3";
            skinsCostValue_.Text = "300";
            skinsLevelValue_.Text = "1/3";
            accelerationLevelValue_.Text = "1/3";
            accelerationCostValue_.Text = "300";
            boostCostValue_.Text = "300";
            boostLevelValue_.Text = "1/3";
            yellowBarrierPassCostValue_.Text = "300";
            yellowBarrierPassLevelValue_.Text = "1/3";
            blueBarrierPassLevelValue_.Text = "1/3";
            blueBarrierPassCostValue_.Text = "300";
            // This text is cleared by the constructor right after InitializeWidget.
            upgradeDescriptionValue_.Text = "Ship slows down less on enemy hits. May also reduce acceleration damage.";
            creditsAmountText_.Text = "Total Credits: 000000000";
            shopLabel_.Text = "Shop";
            // The Title is sent with the SHOW_GALAXY message by both back handlers when this scene
            // is current.
            Title = "ShopUpgradeScreen";
        }
    }
}
