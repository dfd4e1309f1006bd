/*
 * Builds the lucky wheel panel, which a HUD button opens and a close button hides. The wheel gets
 * ten evenly spaced slot angles, and the spinner gets one text for each slot. The spinner's fields
 * are set here first, then overwritten from the LuckyWheelSpinner data file. The wheel's start and
 * finish events mark the tutorial done and switch the Spin and Close buttons off and back on. The
 * spinner is stored on the entry, and the lawful evil stickman prototype gets its controller.
 */
using System.Linq;
using FMod;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The main scene's lucky wheel: its panel with the bet slider, the counts and the tutorial, the interstitial before the result, and the stickman that raises the slots.</summary>
    public static class LuckyWheelScene
    {
        /// <summary>
        /// Slot i sits at i * 36 degrees, so the ten slots cover the circle: slot 9 sits at 324,
        /// and 10 * 36 = 360.
        /// </summary>
        const int Slots = 10;

        public static void Build(Entry entry, Transform hud)
        {
            var panel = Obj("LuckyWheelPanel", hud, false);
            Button(hud, "LuckyWheel", () => panel.SetActive(true));
            var close = Button(panel.transform, "CloseLuckyWheel", () => panel.SetActive(false));
            var tutorial = Add<LuckyWheelTutorial>(panel, new { tutorialObject = Label(panel.transform, "LuckyWheelTutorial", "Set your bet, then spin").gameObject });

            var wheelObject = Obj("LuckyWheel", panel.transform);
            // The tutorial listener is added first, so it runs before the button listener added
            // further down.
            var onStartSpinning = Listen(tutorial.SetCompleted);
            var onFinishSpinning = new UnityEvent();
            var wheel = Add<LuckyWheel>(wheelObject, new {
                slotAngles = Enumerable.Range(0, Slots).Select(i => i * 36f).ToList(),
                hitSlotAudioSource = Add<AudioSource>(wheelObject), hitSlotSoundFxMinInterval = 0.1f, onStartSpinning, onFinishSpinning,
            });
            Add<SL.SoundEffectController>(wheelObject);
            var slider = Add<Slider>(Obj("BetSlider", panel.transform));
            slider.value = 0.1f;
            var bet = Label(panel.transform, "Bet");
            var betCoinsSelector = Add<BetCoinsSelector>(bet.gameObject, new { slider, text = bet });
            var winObject = Obj("LuckyWheelWin", panel.transform, false);
            var loseObject = Obj("LuckyWheelLose", panel.transform, false);
            // FromData runs after Add has set these fields, so the JSON's values win for any field
            // it names, while fields it leaves out keep what Add set.
            var spinner = FromData(Add<LuckyWheelSpinner>(Obj("LuckyWheelSpinner", panel.transform), new {
                luckyWheel = wheel, betCoinsSelector, winObject, loseObject,
                winValueText = Label(winObject.transform, "WinValue"), loseValueText = Label(loseObject.transform, "LoseValue"),
                slotTexts = Enumerable.Range(0, Slots).Select(i => Label(wheelObject.transform, "Slot" + i)).ToList(),
            }), "LuckyWheelSpinner");
            var spin = Button(panel.transform, "Spin", spinner.Spin);
            // Spin and close are not usable while the wheel turns (closed, the wheel would stop and never finish its spin).
            onStartSpinning.AddListener(() => spin.interactable = close.interactable = false);
            onFinishSpinning.AddListener(() => spin.interactable = close.interactable = true);
            entry.luckyWheelSpinner = spinner;
            Add<LuckyWheelWinCountDisplayer>(Obj("LuckyWheelWinCount", panel.transform), new { text = Label(panel.transform, "LuckyWheelWins") });
            Add<LuckyWheelLoseCountDisplayer>(Obj("LuckyWheelLoseCount", panel.transform), new { text = Label(panel.transform, "LuckyWheelLosses") });
            Add<LuckyWheelSpinsCountDisplayer>(Obj("LuckyWheelSpinsCount", panel.transform), new { text = Label(panel.transform, "LuckyWheelSpins") });

            // The lawful evil stickman raises the wheel's slots for some spins when he spawns.
            var lawfulEvil = entry.stickmanPrototypesManager.Stickmans.First(s => s.name == "Lawful Evil Stickman");
            Add<LawfulEvilStickmanController>(lawfulEvil.prototype.gameObject);
        }
    }
}
