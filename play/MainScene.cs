using UnityEngine;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The main scene: Entry and the parts of the game that it joins.</summary>
    public static class MainScene
    {
        public static void Build()
        {
            var entryObject = Obj("Entry");
            var playerDataObject = Settings<PlayerDataObject>("PlayerData");
            var saver = Add<PlayerDataSaver>(Obj("PlayerDataSaver"));
            Add<Entry>(entryObject, new {
                playerDataObject, gameBalance = Settings<GameBalance>("GameBalance"), playerDataSaver = saver,
                tapSkinsSetting = Settings<TapSkinsSetting>("TapSkinsSetting"),
            });

            var hud = Obj("HUD").transform;
            Add<PlayerCoinsDisplayer>(Obj("CoinsDisplayer", hud), new { text = Label(hud, "Coins") });
            Add<PlayerLevelDisplayer>(Obj("LevelDisplayer", hud), new { text = Formatted(hud, "Level", "Level {0}") });
            Add<AdCoinDisplayer>(Obj("AdCoinsDisplayer", hud), new { text = Label(hud, "AdCoins") });
            Add<AppLifeTimeDisplayer>(Obj("AppLifeTimeDisplayer", hud), new { text = Label(hud, "AppLifeTime"), formatString = "0.00" });
        }
    }
}
