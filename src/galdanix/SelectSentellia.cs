/*
 * Drives the Sentellia system screen. The constructor builds the widgets, maps city names to
 * buttons, records each button's centre scaled to the screen, hooks touch and key handlers, and
 * puts the ship marker on the player's current city when that city is in this system. Touches are
 * routed by widget Name into messages for the galaxy, city or next-subsection screens, or they
 * open the skin dialog or the shop. Other code toggles highlights through setCityFlashState and
 * setShopButtonFlashState and reads the centres through getCoordinates. Hiding the scene triggers
 * cleanUp, which disposes its widgets and icon assets.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.Core;

namespace galdanix
{
    public partial class SelectSentellia : Sce.PlayStation.HighLevel.UI.Scene
    {
        /// <summary>
        /// Used both as the Sentellia button's key in buttonDictionary_ and as the system name
        /// compared with CityData.getCitySystem results.
        /// </summary>
        const string THIS_SYSTEM = "Sentellia";
        /// <summary>
        /// Maps each buttonDictionary_ key to its button's centre, scaled from design units to the
        /// screen, and is filled once in the constructor.
        /// </summary>
        private Dictionary<string, Vector2> coordinatesDictionary_;
        private Dictionary<string, Button> buttonDictionary_;
        private ImageAsset flashingCityIcon_;
        private ImageAsset whiteCityIcon_;
        private ImageAsset greenCapitalCityIcon_;
        private ImageAsset capitalCityIcon_;

        /// <summary>
        /// Hooked to Hidden in the constructor, so every hide of the scene disposes the skin
        /// dialog, the widgets and the four icon assets.
        /// </summary>
        public void cleanUp(object sender, EventArgs e)
        {
            SkinSelectDialog.Dispose();

            text_daviox.Dispose();
            text_dakur.Dispose();
            text_sentellia.Dispose();
            text_talsius.Dispose();
            text_merak.Dispose();
            text_challenge.Dispose();
            Back.Dispose();
            icon_Sentellia.Dispose();
            Daviox.Dispose();
            Talsius.Dispose();
            Merak.Dispose();
            Dakur.Dispose();
            Sentellia.Dispose();
            Ship.Dispose();
            Skins.Dispose();
            Shop.Dispose();
            ArrowNext.Dispose();

            flashingCityIcon_.Dispose();
            whiteCityIcon_.Dispose();
            greenCapitalCityIcon_.Dispose();
            capitalCityIcon_.Dispose();
        }

        public SkinSelectDialog SkinSelectDialog { get; private set; }

        ~SelectSentellia()
        {
            flashingCityIcon_.Dispose();
            whiteCityIcon_.Dispose();
            greenCapitalCityIcon_.Dispose();
            capitalCityIcon_.Dispose();
        }

        /// <summary>
        /// InitializeWidget must run first, because the dictionaries, the centres and the ship
        /// placement all read widgets and positions that it sets.
        /// </summary>
        public SelectSentellia()
        {
            coordinatesDictionary_ = new Dictionary<string, Vector2>();

            InitializeWidget();

            flashingCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_generic_green.png");
            whiteCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_generic.png");
            capitalCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_sentellia.png");
            greenCapitalCityIcon_ = new ImageAsset("/Application/assets/missions/mission_icon_sentellia_green.png");

            buttonDictionary_ = new Dictionary<string, Button>
            {
                { THIS_SYSTEM, Sentellia },
                { "Daviox", Daviox },
                { "Dakur", Dakur },
                { "Merak", Merak },
                { "Talsius", Talsius },
                { "Back", Back }
            };

            foreach (KeyValuePair<string, Button> pair in buttonDictionary_)
            {
                pair.Value.ButtonAction += areaTouched;
                pair.Value.KeyEventReceived += buttonPressed;
                // Each centre is the button's design-unit centre times the screen-to-design size
                // ratio. With a screen the same size as the design, Daviox at (200,125) sized
                // 200x150 maps to (300,200).
                coordinatesDictionary_[pair.Key] = new Vector2(
                    getCentreX(pair.Value) * (aqua.GraphicsSystem.Instance.Context.Screen.Width / DesignWidth),
                    getCentreY(pair.Value) * (aqua.GraphicsSystem.Instance.Context.Screen.Height / DesignHeight));
            }

            UIFont customFont = new UIFont("/Application/galdanix_data/Fonts/pirulen rg.ttf", 28, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
            text_sentellia.Font = customFont;
            text_daviox.Font = customFont;
            text_dakur.Font = customFont;
            text_merak.Font = customFont;
            text_talsius.Font = customFont;
            text_challenge.Font = customFont;
            text_playerHelp.Font = customFont;
            Skins.TextFont = customFont;
            Shop.TextFont = customFont;

            // Skins, Shop and ArrowNext get the same handlers but stay out of buttonDictionary_,
            // so they have no coordinates entry and no flashing icon.
            Skins.ButtonAction += areaTouched;
            Skins.KeyEventReceived += buttonPressed;
            Shop.ButtonAction += areaTouched;
            Shop.KeyEventReceived += buttonPressed;
            ArrowNext.ButtonAction += areaTouched;
            ArrowNext.KeyEventReceived += buttonPressed;

            // show skin button bas on ShopSkinLevel
            if ((int)UserData.Instance.ActualData.ShopSkinLevel > 0)
                Skins.Visible = true;

            // The dialog is sized to the whole root, so it covers the scene when the Skins handler
            // shows it.
            SkinSelectDialog = new SkinSelectDialog();
            SkinSelectDialog.SetSize(RootWidget.Width, RootWidget.Height);

            Ship.Visible = false;
            // The ship appears only when the current city is in this system, and that city must
            // then be a buttonDictionary_ key. At Sentellia, centre (550,200) minus half of 64x64
            // puts the ship at (518,168).
            if (CityData.Instance.getCitySystem(UserData.Instance.CurrentCity) == THIS_SYSTEM)
            {
                Ship.Visible = true;
                // With touch response off, the marker does not take touches itself.
                Ship.TouchResponse = false;
                Ship.X = getCentreX(buttonDictionary_[UserData.Instance.CurrentCity]) - Ship.Width * 0.5f;
                Ship.Y = getCentreY(buttonDictionary_[UserData.Instance.CurrentCity]) - Ship.Height * 0.5f;
            }

            // The help text appears only at Dakur when the player has no jump drive.
            if(UserData.Instance.CurrentCity == "Dakur") 
            {
                if(UserData.Instance.HasJumpDrive == false) 
                {
                    text_playerHelp.Visible = true;
                }
            }

            this.Hidden += cleanUp; 
        }

        /// <summary>
        /// Cities outside this system are skipped. For the capital, icon_Sentellia is swapped
        /// between its green and normal images, and the challenge text is shown or hidden if the
        /// player is there. Every other city swaps its button icon, so its name must be a
        /// buttonDictionary_ key.
        /// </summary>
        public void setCityFlashState(List<string> cityNames, bool flashState)
        {
            foreach (string city in cityNames)
                if (CityData.Instance.getCitySystem(city) == THIS_SYSTEM)
                {
                    if (city == THIS_SYSTEM)
                    {
                        if (city == UserData.Instance.CurrentCity)
                            text_challenge.Visible = flashState;
                        icon_Sentellia.Image = flashState ? greenCapitalCityIcon_ : capitalCityIcon_;
                    }
                    else
                        buttonDictionary_[city].IconImage = flashState ? flashingCityIcon_ : whiteCityIcon_;
                }
        }
        //----------------------SHOP

        public void setShopButtonFlashState(bool flashState)
        {
            // A filter with the blue channel zeroed tints the shop button; full white leaves the
            // image's own colours.
            if (flashState)
                Shop.BackgroundFilterColor = new UIColor(1.0f, 1.0f, 0.0f, 1.0f);
            else
                Shop.BackgroundFilterColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
        }
        //----------------------SHOP

        public Dictionary<string, Vector2> getCoordinates()
        {
            // Returns the scene's own dictionary rather than a copy, so callers see, and can
            // change, the same data.
            return coordinatesDictionary_;
        }

        private float getCentreX(Button button)
        {
            return button.X + button.Width * 0.5f;
        }

        private float getCentreY(Button button)
        {
            return button.Y + button.Height * 0.5f;
        }

        private void buttonPressed(
            object sender,
            KeyEventArgs e)
        {
            // Acts only on release of the Cancel key and posts the same SHOW_GALAXY message as the
            // Back button.
            if (e.KeyType == KeyType.Cancel && e.KeyEventType == KeyEventType.Up)
                aqua.MessageSystem.Instance.postMessage(
                    new UIMessage(
                        UIMessage.MessageType.SHOW_GALAXY,
                        UISystem.CurrentScene.Title));
        }

        private void areaTouched(
            object sender,
            TouchEventArgs e)
        {
            // Routing depends on the Names set in InitializeWidget; any name not matched below is
            // treated as a city name.
            string name = ((Widget)sender).Name;

            if (name == "Back")
            {
                GameSoundManager.Instance.playSound("MenuBack");
                UIMessage message_back = new UIMessage(
                    UIMessage.MessageType.SHOW_GALAXY,
                    UISystem.CurrentScene.Title);
                aqua.MessageSystem.Instance.postMessage(message_back);
            }
            else if (name == "Skins")
            {
                SkinSelectDialog.Show();
                // Focus is turned off while the skin dialog is open.
                UISystem.FocusActive = false;
                GameSoundManager.Instance.playSound("MenuShop");
            }
            else if (name == "Shop")
            {
                UISystem.SetScene(new ShopScreen());
                GameSoundManager.Instance.playSound("MenuShop");
            }
            else if (name == "ArrowNext")
            {
                UIMessage message = new UIMessage(
                    UIMessage.MessageType.GO_TO_SUBSECTION,
                    "NewTandari");
                aqua.MessageSystem.Instance.postMessage(message);
            }
            else
            {
                // "Ship" is mapped to the current city, so the city screen opens for the player's
                // own location.
                if (name == "Ship")
                    name = UserData.Instance.CurrentCity;

                UIMessage message = new UIMessage(
                    UIMessage.MessageType.SHOW_CITY_SCREEN,
                    name);
                aqua.MessageSystem.Instance.postMessage(message);
            }
        }
    }
}
