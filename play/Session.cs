using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// The engine's part of a run of the game: it loads the first scene, runs frames at 60 a second
    /// of game time and passes the player's commands on.
    /// </summary>
    public sealed class Session
    {
        public const float Frame = 1f / 60f;

        public Session(string dataDir)
        {
            Host.Reset();
            Inspector.Assets.Clear();
            Directory.CreateDirectory(dataDir);
            Host.DataPath = dataDir;
            Host.SceneBuilder = Scenes.Build;
            Host.LoadScene(Scenes.First, () => Scenes.Build(Scenes.First));
            // The engine's start: a few frames, in which a scene that moves straight on does so.
            Wait(0.1f);
        }

        public void Wait(float seconds) => Host.Run(seconds);

        /// <summary>Runs one command line; false once the game has quit.</summary>
        public bool Command(string line, TextWriter output)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
            switch (words[0])
            {
                case "wait": Wait(Number(1)); break;
                case "tap": Hold(new Vector2(Number(1), Number(2)), 0f); break;
                case "hold": Hold(new Vector2(Number(1), Number(2)), Number(3)); break;
                case "click":
                    if (!Click(string.Join(" ", words.Skip(1)))) output.WriteLine("no button " + string.Join(" ", words.Skip(1)));
                    break;
                case "slide":
                    if (!Slide(words[1], Number(2))) output.WriteLine("no slider " + words[1]);
                    break;
                case "focus":
                    Host.Focus(words.Length < 2 || words[1] == "on");
                    Host.Step(Frame);
                    break;
                case "social":
                    if (!Social(words[1], string.Join(" ", words.Skip(2)))) output.WriteLine("nothing to " + words[1] + " in a shown social view");
                    break;
                case "notify": Notify(line.Substring(line.IndexOf(' ') + 1)); break;
                case "show": Show(output); break;
                case "quit": Host.Quit(); return false;
                default: output.WriteLine("unknown command " + words[0]); break;
            }
            return true;
        }

        /// <summary>Presses at a screen point, keeps it down for seconds, then releases it.</summary>
        public void Hold(Vector2 point, float seconds)
        {
            Input.SetMouse(point, true);
            Host.Step(Frame);
            Host.Run(seconds);
            Input.SetMouse(point, false);
            Host.Step(Frame);
        }

        /// <summary>Invokes the active Button of that name, as a tap on it would; a card's button also answers to its name and the card's title ("Upgrade Tap").</summary>
        public bool Click(string name)
        {
            var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => (b.name == name || b.name + " " + CardTitle(b) == name) && b.interactable && b.isActiveAndEnabled);
            if (button == null) return Point(name);
            button.onClick.Invoke();
            Host.Step(Frame);
            return true;
        }

        /// <summary>A tap on the shown picture of that name: the event system sends it to the nearest pointer handler at or above it (a toggle, a corrupted weapon's card).</summary>
        bool Point(string name)
        {
            var image = UnityEngine.Object.FindObjectsOfType<Image>().FirstOrDefault(i => (i.name == name || i.name + " " + CardTitle(i) == name) && i.isActiveAndEnabled
                && (i.GetComponentInParent<IPointerDownHandler>() != null || i.GetComponentInParent<IPointerClickHandler>() != null));
            if (image == null) return false;
            var data = new PointerEventData(EventSystem.current);
            image.GetComponentInParent<IPointerDownHandler>()?.OnPointerDown(data);
            image.GetComponentInParent<IPointerClickHandler>()?.OnPointerClick(data);
            Host.Step(Frame);
            return true;
        }

        /// <summary>The text of the nearest "Title" beside the button or above it.</summary>
        static string CardTitle(Component button)
        {
            for (var t = button.transform.parent; t != null; t = t.parent)
                foreach (Transform child in t)
                    if (child.name == "Title" && child.GetComponent<Text>() is Text title) return title.text;
            return null;
        }

        /// <summary>Sets the value of the active Slider of that name, as a drag of its handle would.</summary>
        public bool Slide(string name, float value)
        {
            var slider = UnityEngine.Object.FindObjectsOfType<Slider>().FirstOrDefault(s => s.name == name && s.isActiveAndEnabled);
            if (slider == null) return false;
            slider.value = value;
            Host.Step(Frame);
            return true;
        }

        /// <summary>What the player does in the shown GetSocial view: post TEXT, comment TEXT, tap (a post's action button), close.</summary>
        public bool Social(string what, string text)
        {
            var view = GetSocialSdk.Ui.ViewBuilder.Shown;
            if (view == null) return false;
            if (what == "close") view.Close();
            bool done = what switch { "post" => view.Post(text), "comment" => view.Comment(text), "tap" => view.TapAction(), "close" => true, _ => false };
            Host.Step(Frame);
            return done;
        }

        /// <summary>The service sends the player a notification: "TITLE | TEXT | ACTIONTYPE KEY=VALUE ...".</summary>
        public void Notify(string notification)
        {
            var parts = notification.Split('|');
            var action = parts[2].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var builder = GetSocialSdk.Core.GetSocialAction.CreateBuilder(action[0]);
            foreach (var pair in action.Skip(1).Select(p => p.Split('=', 2))) builder.AddActionData(pair[0], pair[1]);
            GetSocialSdk.Core.GetSocial.ReceiveNotification(parts[0].Trim(), parts[1].Trim(), builder.Build());
            Host.Step(Frame);
        }

        /// <summary>Prints each active Text's object name and text, the fill of each bar, then the active popup.</summary>
        public void Show(TextWriter output)
        {
            output.WriteLine("scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
                output.WriteLine($"{text.name}: {Regex.Replace(text.text ?? "", "<[^>]*>", "")}");
            foreach (var bar in UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.enabled && i.type == Image.Type.Filled))
                output.WriteLine($"{bar.name}: {bar.fillAmount:P0}");
            var popup = Entry.Instance != null && Entry.Instance.popupManager != null ? Entry.Instance.popupManager.ActivePopup : null;
            if (popup != null) output.WriteLine("popup: " + popup.name);
        }
    }
}
