/*
 * Builds the tutorial side of the main scene: an old save is taken over first, then each
 * TutorialTopic gets a hint label that its TutorialObject hides when passed and shows again when
 * not. After those come the tap hint, tips, a hello text, the story prefab and the rating prompt.
 * The story's blocks are chained in reverse so that each Next button can point at the block after
 * it.
 */
using System;
using System.Collections.Generic;
using BS;
using FENRADEX.Core.HelperComponent;
using FENRADEX.Core.Architecture;
using FMod;
using UnityEngine;
using UnityEngine.Events;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>Tutorial hints, the story, the rating prompt and the take-over of an old save.</summary>
    public static class TutorialScene
    {
        /// <summary>The key of the save in the old format that RecoverDataFromOldBinaryFormat takes over.</summary>
        public const string OldSaveKey = "OldPlayerData";

        public static void Build(Entry entry, Transform hud)
        {
            // An old save is taken over before anything reads the coins.
            var oldPlayerDataObject = ScriptableObject.CreateInstance<PlayerDataObject>();
            // The old-format asset reads its data under OldSaveKey, and
            // RecoverDataFromOldBinaryFormat receives it through this object.
            Set(oldPlayerDataObject, new { key = OldSaveKey });
            var oldSaves = Obj("OldSaves");
            Add<RecoverDataFromOldBinaryFormat>(oldSaves, new { oldPlayerDataObject });
            Add<UpdateRawPresCoinsForOldVersion>(oldSaves);

            foreach (TutorialTopic topic in Enum.GetValues(typeof(TutorialTopic)))
            {
                // The count is the topic's enum value plus one, so a topic with value 2 reads
                // "Unlock 3 balls".
                var hint = Label(hud, "TutorialHint" + topic, "Unlock " + ((int)topic + 1) + " balls");
                Add<TutorialObject>(Obj("Tutorial" + topic), new {
                    topic, onPassedStartDelegate = new UnityEvent(), passedDelegate = Listen(() => hint.gameObject.SetActive(false)),
                    onPassed = new UnityEvent(), onUnpassedStartDelegate = new UnityEvent(), unpassedDelegate = Listen(() => hint.gameObject.SetActive(true)),
                });
            }
            var tapHint = Label(hud, "TapTutorial", "Tap to throw bricks");
            Add<Tutorial>(tapHint.gameObject, new { maxLevel = 1, onClose = Listen(() => tapHint.gameObject.SetActive(false)) });
            FromData(Add<TipsAndTricksController>(Obj("TipsAndTricks", hud), new { text = Label(hud, "Tip") }), "TipsAndTricks");
            Add<NativeHelloText>(Obj("NativeHello", hud), new { text = Label(hud, "Hello") });
            Add<StoryController>(Obj("StoryController"), new { storyObjectPrototype = Story() });

            // The rating prompt: asked when the logic says so; Rate opens the store's rating page.
            var prompt = Obj("RatingPrompt", hud, false);
            var launcher = Add<AppRatingLauncher>(prompt);
            // Rate both launches the rating page and hides the prompt, while NotNow only hides it.
            Button(prompt.transform, "Rate", () => { launcher.Launch(); prompt.SetActive(false); });
            Button(prompt.transform, "NotNow", () => prompt.SetActive(false));
            var rating = Obj("AskRating");
            Add<AskRatingController>(rating, new {
                logic = Add<GameAskRatingLogic>(rating, new { ballsUnlockedThresholds = new List<int> { 3, 6 } }), prompt });
        }

        /// <summary>The story prefab: blocks shown one at a time, a tap on StoryNext moves on; taps throw no bricks meanwhile.</summary>
        static GameObject Story()
        {
            var story = Host.MakeAsset(Obj("Story"));
            var tap = Add<StoryBlockTap>(story);
            Add<SpriteRenderer>(story).sprite = Blank("Story");
            var end = Add<ObjectActivationSwitcher>(story, new { targetObject = story });
            // While the story's sprite is visible, taps are disabled; once it leaves view they are
            // enabled again.
            Add<RendererVisibilityTriggerer>(story, new { onVisible = Dispatcher(Listen(tap.DisableTap)), onInvisible = Dispatcher(Listen(tap.EnableTap)) });
            string[] texts = { "A stickman stands in your way.", "Throw bricks at him.", "Buy balls to hurt him for you." };
            ObjectActivationSwitcher last = null;
            // Blocks are built from last to first so that each block's StoryNext can also switch
            // the block after it, which is held in last; the final block switches end instead,
            // which is the whole story object. With three texts, StoryBlock3 links to end,
            // StoryBlock2 to block 3 and StoryBlock1 to block 2.
            for (int i = texts.Length - 1; i >= 0; i--)
            {
                // Only the first block starts active.
                var block = Obj("StoryBlock" + (i + 1), story.transform, i == 0);
                Label(block.transform, "StoryText", texts[i]);
                var switcher = Add<ObjectActivationSwitcher>(block, new { targetObject = block });
                var next = Add<UnityEngine.UI.Button>(Obj("StoryNext", block.transform)).onClick;
                next.AddListener(switcher.Switch);
                next.AddListener(last != null ? last.Switch : end.Switch);
                last = switcher;
            }
            return story;
        }
    }
}
