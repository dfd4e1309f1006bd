using System;
using System.Collections.Generic;
using FENRADEX.Core.Architecture;
using FMod;
using TELRANOR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Play.Inspector;

namespace Play
{
    /// <summary>
    /// The game's scenes as the engine would load them from their files: the consent scene, the
    /// splash scene and the main scene.
    /// </summary>
    public static class Scenes
    {
        public const string First = "gdpr";

        public static void Build(string name)
        {
            switch (name)
            {
                case First: Consent(); break;
                case "splash": Add<MiniFunLoadNextScene>(Obj("Loader")); break;
                case GameConst.MainSceneName: MainScene.Build(); break;
                default: throw new ArgumentException("no scene " + name);
            }
        }

        static void Consent()
        {
            var popup = Add<GDPRPopupController>(Obj("GDPRPopup"));
            Button(popup.transform, "Accept", () => { popup.SetConsent(true); popup.LoadMainScene(); });
            Button(popup.transform, "Decline", () => { popup.SetConsent(false); popup.LoadMainScene(); });
        }

        /// <summary>A button with a label that says its name; onClick runs the handler (on a prefab, a clone's handler).</summary>
        public static Button Button(Transform parent, string name, UnityAction onClick)
        {
            var button = Add<Button>(Obj(name, parent));
            Label(button.transform, name + "Label", name);
            button.onClick.AddListener(onClick);
            return button;
        }

        public static Text Label(Transform parent, string name, string text = "")
        {
            var label = Add<Text>(Obj(name, parent));
            label.text = text;
            return label;
        }

        /// <summary>An event with listeners as the inspector stores them: Instantiate points them at the clone's parts.</summary>
        public static UnityEvent Listen(params UnityAction[] calls)
        {
            var e = new UnityEvent();
            foreach (var call in calls) e.AddListener(call);
            return e;
        }

        /// <summary>An event that makes the button interactable or not.</summary>
        public static UnityEvent Interactable(Button button, bool value) => Listen(() => button.interactable = value);

        /// <summary>An ordered dispatcher that raises the event.</summary>
        public static OrderedEventDispatcher Dispatcher(UnityEvent e) => Set(new OrderedEventDispatcher(), new { listeners = new List<UnityEvent> { e } });

        /// <summary>A Text with a FormatedText over it, as the HUD's formatted numbers have.</summary>
        public static FormatedText Formatted(Transform parent, string name, string format)
        {
            var text = Label(parent, name);
            return Add<FormatedText>(text.gameObject, new { text, format });
        }
    }
}
