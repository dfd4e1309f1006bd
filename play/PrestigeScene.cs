using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;
using static Play.StickmanScene;

namespace Play
{
    /// <summary>
    /// The main scene's prestige: raw pres coins earned by upgrades, the reset that banks them as pres coins
    /// for a lasting damage bonus, its popup with the confirmation, and the pres coin info popup.
    /// </summary>
    public static class PrestigeScene
    {
        public static void Build(Entry entry, Transform hud)
        {
            entry.addRawPresCoinsEffect = Add<AddRawPresCoinsEffect>(Obj("AddRawPresCoinsEffect", hud), new {
                text = Formatted(hud, "RawPresCoinsAdded", "+{0} pres coins"), effectDelegate = new UnityEvent() });
            Add<RewardRawPresCoinOnUpgrade>(Obj("RewardRawPresCoinOnUpgrade"));
            entry.resetter = Add<Resetter>(Obj("Resetter"));
            Add<ResetSoundAfterPrestige>(entry.resetter.gameObject);
            var ready = Label(hud, "ResetReady", "Prestige ready").gameObject;
            Add<ShouldResetNotification>(Obj("ShouldResetNotification", hud), new {
                onShouldReset = Listen(() => ready.SetActive(true)), onShouldNotReset = Listen(() => ready.SetActive(false)) });

            // The prestige popup: pres coins, raw pres coins with the progress to a due reset, and what a reset adds.
            var popup = Obj("PrestigePopup", entry.popupManager.PopupRoot, false);
            var t = popup.transform;
            Displayer<PresCoinDisplayer>(t, "PresCoins", "Pres coins {0}");
            Displayer<RawPresCoinDisplayer>(t, "RawPresCoins", "Raw pres coins {0}");
            Displayer<ResetBenefitDisplayer>(t, "ResetBenefit", "A reset adds {0} damage");
            var bar = Add<Image>(Obj("ResetProgress", t));
            bar.type = Image.Type.Filled;
            Add<RawPresCoinProgressDisplayer>(bar.gameObject, new { image = bar, formatedText = Formatted(t, "ResetProgressPercent", "{0}% of a due reset") });

            // The first press on Reset shows a confirmation, the second resets.
            var should = Label(t, "ConfirmReset", "Reset your progress for the pres coins? Tap Reset again.").gameObject;
            var shouldNot = Label(t, "ConfirmEarlyReset", "Too few raw pres coins for a good reset. Reset anyway? Tap Reset again.").gameObject;
            void Close() { should.SetActive(false); shouldNot.SetActive(false); popup.SetActive(false); }
            should.SetActive(false);
            shouldNot.SetActive(false);
            var reset = Add<ResetButtonController>(popup, new {
                shouldConfirmationObject = should, shouldNotConfirmationObject = shouldNot, onConfirmed = Listen(entry.resetter.StartResetting) });
            Add<ResetTriggerer>(popup, new { onAfterReset = Listen(Close) });
            Button(t, "Reset", reset.HandlePress);
            Button(t, "ClosePrestige", Close);
            Button(hud, "Prestige", () => popup.SetActive(true));

            var info = Obj("PresCoinInfoPopup", entry.popupManager.PopupRoot, false);
            entry.presCoinInfoPopup = Add<PresCoinInfoPopup>(info, new { text = Formatted(info.transform, "PresCoinBonus", "Pres coins add {0} damage") });
            Button(info.transform, "ClosePresCoinInfo", () => info.SetActive(false));
            Button(t, "PresCoinInfo", entry.presCoinInfoPopup.Show);
        }

        /// <summary>A formatted text with displayer T over it.</summary>
        static void Displayer<T>(Transform parent, string name, string format) where T : Component
        {
            var text = Formatted(parent, name, format);
            Add<T>(text.gameObject, new { formatedText = text });
        }
    }
}
