using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>
    /// The main scene's weapon corruption: the manager that corrupts weapons over time and for time away, the
    /// reward for a weapon tapped clean, the buttons that find corrupted cards and clear them all after an ad.
    /// </summary>
    public static class CorruptionScene
    {
        public static void Build(Entry entry, Transform hud)
        {
            var corruption = Obj("BallsCorruption");
            entry.ballsCorruptionManager = Add<BallsCorruptionManager>(corruption, new { onDirt = new UnityEvent(), onClean = new UnityEvent() });
            Add<BallsCorruptionRewarder>(corruption);
            Add<BallsCorrupter>(corruption, new { minUncorruptedBalls = 1 });

            var navigator = Add<BallsCorruptionNavigator>(Obj("BallsCorruptionNavigator", hud));
            Set(navigator, new {
                scroller = hud.GetComponentsInChildren<EnhancedScroller>(true)[0],
                nextButton = Button(hud, "NextCorrupted", navigator.GoNext).gameObject,
                previousButton = Button(hud, "PreviousCorrupted", navigator.GoPrevious).gameObject });
            var clearAll = Add<ClearAllCorruptedBallsButtonController>(Obj("ClearAllCorruptedBalls", hud));
            Set(clearAll, new { theButton = Button(hud, "ClearAllCorruption", clearAll.OnTapTheButton).gameObject });
        }

        /// <summary>A weapon card's corruption: its theme, shown while corrupted, drains as the card is tapped; the theme covers the picture's Switch.</summary>
        public static BallCorruptionController Controller(Transform card, Button switchButton)
        {
            var go = Obj("Corruption", card);
            var theme = Obj("CorruptionTheme", go.transform, false);
            var bar = Add<Image>(Obj("Corrupted", theme.transform));
            bar.type = Image.Type.Filled;
            var themes = new List<BallCorruptionTheme> { Add<BallCorruptionTheme>(theme, new {
                progressBar = bar, text = Label(theme.transform, "CorruptedWeapon"), onTap = new UnityEvent(), onRecovered = new UnityEvent() }) };
            return Add<BallCorruptionController>(go, new {
                themes, onCorrupted = Interactable(switchButton, false), onTap = new UnityEvent(), onRecovered = Interactable(switchButton, true) });
        }
    }
}
