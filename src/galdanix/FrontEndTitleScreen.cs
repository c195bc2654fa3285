/*
 * Builds and runs the title menu scene: a tinted background panel, a panel of four image buttons
 * and a logo image, laid out for a horizontal or a vertical design size. The constructor builds
 * the widgets and wires each button to a handler that plays a sound and then moves to another game
 * state or UI scene. It also tilts the button panel. On Showing the logo and buttons are hidden,
 * and on Shown they fade and slide in. When the scene is hidden, one Hidden handler may resume a
 * survival run, and a second disposes every widget the scene created.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;
namespace galdanix
{
public class FrontEndTitleScreen : Scene
{
// Construct UI
private void InitializeWidget()
{
// Call InitializeWidget to construct the UI with the default orientation
InitializeWidget(LayoutOrientation.Horizontal);
}

/// <summary>
/// Every widget is created before any property is set, because the styling, the child adding and
/// SetWidgetLayout below all dereference these fields.
/// </summary>
private void InitializeWidget(LayoutOrientation orientation)
{
// Construct UI with specified orientation

// Construct all the widgets
bgPanel_          = new Panel();
bgPanel_.Name     = "bgPanel_";
survivalButton_       = new Button();
survivalButton_.Name  = "survivalButton_";
shopButton_         = new Button();
shopButton_.Name    = "shopButton_";
optionsButton_        = new Button();
optionsButton_.Name   = "optionsButton_";
missionModeButton_      = new Button();
missionModeButton_.Name = "missionModeButton_";
buttonsPanel_   = new Panel();
buttonsPanel_.Name = "buttonsPanel_";
switchTitleText_    = new ImageBox();
switchTitleText_.Name = "switchTitleText_";


// Colour channels are byte values scaled to 0..1, for example 32/255 ≈ 0.125, 36/255 ≈ 0.141 and
// 69/255 ≈ 0.271, at 40% opacity; the constructor hides this panel later.
bgPanel_.BackgroundColor = new UIColor(32 / 255.0f, 36 / 255.0f, 69 / 255.0f, 0.4f);
bgPanel_.Clip = true;
survivalButton_.IconImage = null;
survivalButton_.Style = ButtonStyle.Custom;
// The custom style draws the button from these images: the normal image at rest and the red
// variant while pressed. Nine-patch margins of 42 horizontally and 27 vertically keep those
// borders unscaled while the middle stretches. In the vertical layout's 214 by 56 size, 42+42 = 84
// and 27+27 = 54 still fit.
survivalButton_.CustomImage = new CustomButtonImageSettings() {
    BackgroundNormalImage = new ImageAsset("/Application/assets/title_screen/home_survival.png"),
    BackgroundPressedImage = new ImageAsset("/Application/assets/title_screen/home_survival_red.png"),
    BackgroundDisabledImage = null,
    BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27)
};
survivalButton_.BackgroundFilterColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
shopButton_.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
shopButton_.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
shopButton_.Style = ButtonStyle.Custom;
shopButton_.CustomImage = new CustomButtonImageSettings() {
    BackgroundNormalImage = new ImageAsset("/Application/assets/title_screen/home_shop.png"),
    BackgroundPressedImage = new ImageAsset("/Application/assets/title_screen/home_shop_red.png"),
    BackgroundDisabledImage = null,
    BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27)
};
optionsButton_.IconImage = null;
optionsButton_.Style = ButtonStyle.Custom;
optionsButton_.CustomImage = new CustomButtonImageSettings() {
    BackgroundNormalImage = new ImageAsset("/Application/assets/title_screen/home_options.png"),
    BackgroundPressedImage = new ImageAsset("/Application/assets/title_screen/home_options_red.png"),
    BackgroundDisabledImage = null,
    BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27)
};
missionModeButton_.IconImage = null;
missionModeButton_.Style = ButtonStyle.Custom;
// Zero nine-patch margins mean the whole start image scales as one piece instead of keeping fixed
// borders.
missionModeButton_.CustomImage = new CustomButtonImageSettings() {
    BackgroundNormalImage = new ImageAsset("/Application/assets/title_screen/home_start.png"),
    BackgroundPressedImage = new ImageAsset("/Application/assets/title_screen/home_start_red.png"),
    BackgroundDisabledImage = null,
    BackgroundNinePatchMargin = new NinePatchMargin(0, 0, 0, 0)
};
// The panel is fully transparent, so only the buttons show; it acts as one parent that the
// constructor rotates and setButtonsPanelPosition moves.
buttonsPanel_.BackgroundColor = new UIColor(0.0f, 0.0f, 0.0f, 0.0f);
buttonsPanel_.Clip = true;
buttonsPanel_.AddChildLast(survivalButton_);
buttonsPanel_.AddChildLast(shopButton_);
buttonsPanel_.AddChildLast(optionsButton_);
buttonsPanel_.AddChildLast(missionModeButton_);
switchTitleText_.Image = new ImageAsset("/Application/assets/title_screen/logo_switch_342x128.png");
// Add widgets to the root widget
RootWidget.AddChildLast(bgPanel_);
RootWidget.AddChildLast(buttonsPanel_);
RootWidget.AddChildLast(switchTitleText_);

// Layout has to run after construction because it positions the widgets created above. It also
// records the orientation that onShowing and onShown switch on.
SetWidgetLayout(orientation);
UpdateLanguage();
}

/// <summary>
/// Update widget layout based on orientation
/// </summary>
/// <param name="orientation">
/// A <see cref="LayoutOrientation"/>
/// </param>
public void SetWidgetLayout(LayoutOrientation orientation)
{
// Switch orientation between Horizontal and Vertical programatically

switch (orientation) {
// The horizontal design is 960 by 544, with 256-pixel square buttons. For example, the survival
// button spans x 296 to 552 and y 37 to 293, and the logo spans x 590 to 938, inside the 960 edge.
case LayoutOrientation.Horizontal:
DesignWidth = 960.0f;
DesignHeight = 544.0f;
bgPanel_.SetPosition(0.000f, 0.000f);
bgPanel_.SetSize(960.000f, 544.000f);
bgPanel_.Anchors = Anchors.None;
bgPanel_.Visible = true;
survivalButton_.SetPosition(296.000f, 37.000f);
survivalButton_.SetSize(256.000f, 256.000f);
survivalButton_.Anchors = Anchors.None;
survivalButton_.Visible = true;
shopButton_.SetPosition(273.000f, 257.000f);
shopButton_.SetSize(256.000f, 256.000f);
shopButton_.Anchors = Anchors.None;
shopButton_.Visible = true;
optionsButton_.SetPosition(40.000f, 237.000f);
optionsButton_.SetSize(256.000f, 256.000f);
optionsButton_.Anchors = Anchors.None;
optionsButton_.Visible = true;
missionModeButton_.SetPosition(62.000f, 18.000f);
missionModeButton_.SetSize(256.000f, 256.000f);
missionModeButton_.Anchors = Anchors.None;
missionModeButton_.Visible = true;
buttonsPanel_.SetPosition(0.000f, 0.000f);
buttonsPanel_.SetSize(960.000f, 544.000f);
buttonsPanel_.Anchors = Anchors.None;
buttonsPanel_.Visible = true;
switchTitleText_.SetPosition(590.000f, 77.000f);
switchTitleText_.SetSize(348.000f, 130.000f);
switchTitleText_.Anchors = Anchors.None;
switchTitleText_.Visible = true;
break;

// The vertical design swaps to 544 by 960, shrinks the buttons to 214 by 56 and sets both panels
// to 100 by 100.
case LayoutOrientation.Vertical:
DesignWidth = 544.0f;
DesignHeight = 960.0f;
bgPanel_.SetPosition(78.000f, 40.000f);
bgPanel_.SetSize(100.000f, 100.000f);
bgPanel_.Anchors = Anchors.None;
bgPanel_.Visible = true;
survivalButton_.SetPosition(466.000f, 124.000f);
survivalButton_.SetSize(214.000f, 56.000f);
survivalButton_.Anchors = Anchors.None;
survivalButton_.Visible = true;
shopButton_.SetPosition(146.000f, 380.000f);
shopButton_.SetSize(214.000f, 56.000f);
shopButton_.Anchors = Anchors.None;
shopButton_.Visible = true;
optionsButton_.SetPosition(46.000f, 351.000f);
optionsButton_.SetSize(214.000f, 56.000f);
optionsButton_.Anchors = Anchors.None;
optionsButton_.Visible = true;
missionModeButton_.SetPosition(246.000f, 120.000f);
missionModeButton_.SetSize(214.000f, 56.000f);
missionModeButton_.Anchors = Anchors.None;
missionModeButton_.Visible = true;
buttonsPanel_.SetPosition(0.000f, 30.000f);
buttonsPanel_.SetSize(100.000f, 100.000f);
buttonsPanel_.Anchors = Anchors.None;
buttonsPanel_.Visible = true;
switchTitleText_.SetPosition(615.000f, 40.000f);
switchTitleText_.SetSize(200.000f, 200.000f);
switchTitleText_.Anchors = Anchors.None;
switchTitleText_.Visible = true;
break;
}

// Store current layout orientation
_currentLayoutOrientation = orientation;

}

/// <summary>
/// Update Language
/// </summary>
public void UpdateLanguage()
{
}

/// <summary>
/// Hides all four buttons for whichever orientation SetWidgetLayout stored; both branches do the
/// same work.
/// </summary>
private void onShowing(object sender, EventArgs e)
{
switch (_currentLayoutOrientation)
{
case LayoutOrientation.Horizontal:
survivalButton_.Visible = false;
shopButton_.Visible = false;
optionsButton_.Visible = false;
missionModeButton_.Visible = false;

break;
case LayoutOrientation.Vertical:
survivalButton_.Visible = false;
shopButton_.Visible = false;
optionsButton_.Visible = false;
missionModeButton_.Visible = false;

break;
}
}

/// <summary>
/// Starts one slide-in per button, each from its own direction (survival down, shop left, options
/// up, mission right), with the same directions in both orientations.
/// </summary>
private void onShown(object sender, EventArgs e)
{
switch (_currentLayoutOrientation)
{
case LayoutOrientation.Horizontal:
SlideInEffect survivalButtonSlideIn = new SlideInEffect{
    Widget = survivalButton_,
    MoveDirection = FourWayDirection.Down
};
survivalButtonSlideIn.Start();
SlideInEffect shopButtonSlideIn = new SlideInEffect{
    Widget = shopButton_,
    MoveDirection = FourWayDirection.Left
};
shopButtonSlideIn.Start();
SlideInEffect optionsButtonSlideIn = new SlideInEffect{
    Widget = optionsButton_,
    MoveDirection = FourWayDirection.Up
};
optionsButtonSlideIn.Start();
SlideInEffect missionModeButtonSlideIn = new SlideInEffect{
    Widget = missionModeButton_,
    MoveDirection = FourWayDirection.Right
};
missionModeButtonSlideIn.Start();
break;
case LayoutOrientation.Vertical:
SlideInEffect survivalButtonSlideIn2 = new SlideInEffect{
    Widget = survivalButton_,
    MoveDirection = FourWayDirection.Down
};
survivalButtonSlideIn2.Start();
SlideInEffect shopButtonSlideIn2 = new SlideInEffect{
    Widget = shopButton_,
    MoveDirection = FourWayDirection.Left
};
shopButtonSlideIn2.Start();
SlideInEffect optionsButtonSlideIn2 = new SlideInEffect{
    Widget = optionsButton_,
    MoveDirection = FourWayDirection.Up
};
optionsButtonSlideIn2.Start();
SlideInEffect missionModeButtonSlideIn2 = new SlideInEffect{
    Widget = missionModeButton_,
    MoveDirection = FourWayDirection.Right
};
missionModeButtonSlideIn2.Start();
break;
}
}
private Panel bgPanel_;
private Button survivalButton_;
private Button shopButton_;
private Button optionsButton_;
private Button missionModeButton_;
private Panel buttonsPanel_;
private ImageBox switchTitleText_;
/// <summary>
/// Written only by SetWidgetLayout and read by onShowing and onShown.
/// </summary>
private LayoutOrientation _currentLayoutOrientation;
//----
private bool survivalMode_;
public FrontEndTitleScreen()
{

// Stays false until the survival button is pressed, so a hide caused by the shop, options or
// mission buttons does not resume a survival run.
survivalMode_ = false;
// Construct UI
InitializeWidget();
// Handlers are attached only after InitializeWidget, because the button fields are null until it
// runs.
missionModeButton_.ButtonAction += handleStoryButtonAction;
survivalButton_.ButtonAction += handleSurvivalButton;
shopButton_.ButtonAction += handleShopButton;
optionsButton_.ButtonAction += handleOptionsButton;
//finished fade animation
Hidden += delegate (object sender, EventArgs e)
{
// Hidden fires once the scene's fade-out ends. Only handleSurvivalButton sets survivalMode_, so
// only that path posts the resume message and switches to the game load state.
if (survivalMode_)
{
    PlayerMessage resumeMessage=new PlayerMessage(PlayerMessage.MessageType.RESUME);
    resumeMessage.PlayerVelocity=10.0f;
    aqua.MessageSystem.Instance.postMessage<PlayerMessage>(resumeMessage);
    GameSystem.Instance.changeState<GameLoadState>();
}
};

// Subscribe to the showing and shown events
Showing += new EventHandler(showing);
// These attach showing and shown, not onShowing and onShown, so the initial hide and the fade-in
// come from those two methods.
Shown += new EventHandler(shown);

//rotation button panel 
Panel panel = buttonsPanel_;
// Multiplies the existing transform by a Y-axis rotation of -25 degrees (about -0.436 radians).
// The button panel turns about its vertical axis, and any transform already set is kept.
panel.Transform3D = panel.Transform3D * Matrix4.RotationY(FMath.Radians(-25.0f));


// Overrides the Visible = true that SetWidgetLayout gave the background panel.
bgPanel_.Visible=false;
// Added after the resume handler, and handlers run in subscription order, so on Hidden the
// survival check runs before the widgets are disposed.
Hidden += cleanUp;
}

/// <summary>
/// Disposes each widget InitializeWidget created and runs on every Hidden, so afterwards the fields
/// refer to disposed widgets.
/// </summary>
public void cleanUp(object sender, EventArgs e){
    bgPanel_.Dispose();
    survivalButton_.Dispose();
    shopButton_.Dispose();
    optionsButton_.Dispose();
    missionModeButton_.Dispose();
    buttonsPanel_.Dispose();
    switchTitleText_.Dispose();
}

//-------
public void setButtonsPanelPosition(Vector2 position)
{

// Sets only X and Y; the -25 degree Transform3D from the constructor stays in effect.
buttonsPanel_.X = position.X;
buttonsPanel_.Y = position.Y;

}

public Vector2 getButtonsPanelPosition()
{


// Returns the same X and Y that setButtonsPanelPosition writes.
return new Vector2(buttonsPanel_.X, buttonsPanel_.Y);

}

//------

//to set the intial state
private void showing(object sender, EventArgs e)
{
// Hides the logo and buttons before the scene appears, so shown can bring them in with effects
// instead of their being visible from the first frame.
switchTitleText_.Visible = false;
optionsButton_.Visible = false;
missionModeButton_.Visible = false;
shopButton_.Visible = false;
survivalButton_.Visible = false;



}

private void shown(object sender, EventArgs e)
{

    // Create a FadeInEffect
    FadeInEffect fadeInEffect = new FadeInEffect {
        Widget = switchTitleText_
    };

    // Each effect is started right after the previous one, so the logo fade and the four button
    // slides run together.
    fadeInEffect.Start();

    // Create a SlideInEffect
    SlideInEffect optionsButtonSlideIn = new SlideInEffect{
        Widget = optionsButton_,
        MoveDirection = FourWayDirection.Up
    };

    optionsButtonSlideIn.Start();

    SlideInEffect missionModeButtonSlideIn = new SlideInEffect{
        Widget = missionModeButton_,
        MoveDirection = FourWayDirection.Right
    };

    missionModeButtonSlideIn.Start();

    SlideInEffect survivalButtonSlideIn = new SlideInEffect{
        Widget = survivalButton_,
        MoveDirection = FourWayDirection.Down
    };

    survivalButtonSlideIn.Start();

    SlideInEffect shopButtonSlideIn = new SlideInEffect{
        Widget = shopButton_,
        MoveDirection = FourWayDirection.Left
    };

    shopButtonSlideIn.Start();
}

//----
void handleStoryButtonAction(object sender, TouchEventArgs e)
{
    
// The sound starts before the state change, whichever branch follows.
GameSoundManager.Instance.playSound("MenuStartMission");
// The first press sets the flag and saves it before changing state, so the story introduction is
// chosen once; later presses go straight to level selection.
if (!UserData.Instance.ActualData.TutorialIntroductionShown)
{
    UserData.Instance.ActualData.TutorialIntroductionShown = true;
    SaveDataUtility.Instance.saveData();
    GameSystem.Instance.changeState<StoryIntroLoadState>();
}
else
    GameSystem.Instance.changeState<LevelSelectionLoadState>();

}

//----
void handleSurvivalButton(object sender, TouchEventArgs e)
{

// Sets the mission button's text colour to (241, 197, 71)/255, about (0.945, 0.773, 0.278).
missionModeButton_.TextColor = new UIColor( 241/255f, 197/255f, 71/255f, 1.0f );
// Describes a randomly generated survival scene that becomes the current scene: lane spacing 6,
// track pieces every 30 units, lanes starting at z 0, running from SurvivalStart to SurvivalEnd.
GameSceneMessage survivalSceneMessage = new GameSceneMessage();
survivalSceneMessage.SceneName = "Survival_Scene";
survivalSceneMessage.Type = GameSceneMessage.SceneType.RANDOM_GENERATED;
survivalSceneMessage.SetAsCurrentScene = true;
survivalSceneMessage.LaneSpace=6.0f;
survivalSceneMessage.TrackPieceDistance=30.0f;
survivalSceneMessage.ZLaneStart=0;
survivalSceneMessage.SceneFrom="SurvivalStart";
survivalSceneMessage.SceneTo="SurvivalEnd";

// Posted before the UI scene is cleared, so the message is queued while the title screen fades
// out.
aqua.MessageSystem.Instance.postMessage<GameSceneMessage>(survivalSceneMessage);

// Set the new scene with a transition of 500 milliseconds
UISystem.SetScene(null,new CrossFadeTransition(500));
// Set right after the 500 ms transition starts and before Hidden runs at its end, so the Hidden
// handler sees true, resumes the player at velocity 10 and loads the game state.
survivalMode_=true;
GameSoundManager.Instance.playSound("MenuSurvival");

}


//----
void handleQuitButton(object sender, TouchEventArgs e)
{
// Asks the main loop to end by posting a message instead of exiting directly.
ApplicationLoopMessage quitMessage=new ApplicationLoopMessage();
quitMessage.EndMainLoop=true;
aqua.MessageSystem.Instance.postMessage<ApplicationLoopMessage>(quitMessage);


}

/// <summary>
/// Opens a new shop screen with a 500 ms cross-fade; survivalMode_ stays false, so the Hidden
/// handlers only dispose this screen's widgets.
/// </summary>
void handleShopButton(object sender, TouchEventArgs e)
{

GameSoundManager.Instance.playSound("MenuShop");
// Create ShopScreen
ShopScreen ShopScreen = new ShopScreen();

// Set the new scene with a transition of 500 milliseconds
UISystem.SetScene(ShopScreen, new CrossFadeTransition(500));

}

/// <summary>
/// Opens a new options screen with a 500 ms cross-fade; as with the shop, hiding this scene only
/// disposes its widgets.
/// </summary>
void handleOptionsButton(object sender, TouchEventArgs e)
{

GameSoundManager.Instance.playSound("MenuOptions");
// Create OptionsScreen
OptionsScreen OptionsScreen = new OptionsScreen();

// Set the new scene with a transition of 500 milliseconds
UISystem.SetScene(OptionsScreen, new CrossFadeTransition(500));

}

    /// <summary>
    /// Repeats the constructor's Hidden steps: when survivalMode_ is set, it posts a RESUME message
    /// with velocity 10 and switches to GameLoadState; otherwise it does nothing.
    /// </summary>
    void resumeSurvival(object sender, EventArgs e)
    {
if (survivalMode_)
{
    PlayerMessage resumeMessage=new PlayerMessage(PlayerMessage.MessageType.RESUME);
    resumeMessage.PlayerVelocity=10.0f;
    aqua.MessageSystem.Instance.postMessage<PlayerMessage>(resumeMessage);
    GameSystem.Instance.changeState<GameLoadState>();
}

   }
}
}
