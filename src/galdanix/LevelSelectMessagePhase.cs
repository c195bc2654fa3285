/*
 * Each call drains the UIMessage queue and acts on each message's type, either swapping the UI
 * scene or queuing a GameSystem state change, then reports complete.
 */
using System;
using Sce.PlayStation.HighLevel.UI;

using aqua;

namespace galdanix
{
	// Reads the UIMessages that the level select screens post and moves between them
	public class LevelSelectMessagePhase : Phase
	{
		public LevelSelectMessagePhase()
		{
		}

		public override void cleanUp()
		{
		}
		
		public override PhaseState process()
		{
			// All pending messages are handled in one call. Since changeState only queues, two
			// state changes in one frame both run and the last one queued decides the state.
			while (!MessageSystem.Instance.queueEmpty<UIMessage>())
			{
				UIMessage message = MessageSystem.Instance.getMessage<UIMessage>();
				switch (message.Type)
				{
					case UIMessage.MessageType.GO_TO_SUBSECTION:
						// Other cities pick a scene class by reflection, named galdanix.Select
						// plus the city, e.g. Alpha gives galdanix.SelectAlpha. A city with no
						// such class gives a null type, and CreateInstance throws.
						if (message.City == "Back")
							GameSystem.Instance.changeState<FrontEndLoadState>();
						else
							UISystem.SetScene((Scene)Activator.CreateInstance(Type.GetType("galdanix.Select" + message.City)));
						break;
					case UIMessage.MessageType.SHOW_GALAXY:
						UISystem.SetScene(new SelectGalaxy());
						break;
					case UIMessage.MessageType.SHOW_CITY_SCREEN:
						UISystem.SetScene(createCityScreen(message.City));
						break;
					case UIMessage.MessageType.TRAVEL_TO:
						UserData.Instance.TargetCity = message.City;
						GameSceneMessage sceneMessage = new GameSceneMessage();
						// The scene name joins the two cities with a 2, e.g. travelling from Alpha
						// to Beta gives Alpha2Beta.
						sceneMessage.SceneName = UserData.Instance.CurrentCity + "2" + message.City;
						sceneMessage.Type = GameSceneMessage.SceneType.FROM_FILE;
						sceneMessage.SetAsCurrentScene = true;
						sceneMessage.SceneFrom = UserData.Instance.CurrentCity;
						sceneMessage.SceneTo = message.City;
						MessageSystem.Instance.postMessage(sceneMessage);
						GameSystem.Instance.changeState<GameLoadState>();
						break;
					case UIMessage.MessageType.JUMP_TO:
						UserData.Instance.CurrentCity = message.City;
						SaveDataUtility.Instance.saveData();
						GameSystem.Instance.changeState<LevelSelectionLoadState>();
						break;
				}
			}
			
			setState(PhaseState.COMPLETE);
			return getState();
		}
		
		private CityInformationScreen createCityScreen(string city)
		{
			CityInformationScreen cityScreen = new CityInformationScreen();
			cityScreen.setCityName(city);
			cityScreen.setCityInformation(CityData.Instance.getCityInformation(city));
			cityScreen.setCityPopulation(CityData.Instance.getCityPopulation(city));
			cityScreen.setBackgroundImage(CityData.Instance.getCitySystem(city));
			
			CityData.Reachable reachable = CityData.Instance.isReachable(city);
			// At most one button is shown: travel when the city is reachable backward or forwards,
			// challenges for the current city if it is a capital, and jump for an unreachable city
			// once the jump drive is owned.
			if (reachable == CityData.Reachable.BACKWARD || reachable == CityData.Reachable.FORWARDS)
				cityScreen.showTravelButton();
			else if (reachable == CityData.Reachable.IS_HERE && CityData.Instance.isCapital(city))
				cityScreen.showChallengesButton();
			else if (reachable == CityData.Reachable.UNREACHABLE && UserData.Instance.HasJumpDrive)
				cityScreen.showJumpButton();
			
			return cityScreen;
		}
	}
}
