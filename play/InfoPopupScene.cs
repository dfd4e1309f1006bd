using UnityEngine;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The info popup: a title, a text and an optional picture; the HUD's stickman button shows the current stickman's description in it.</summary>
    public static class InfoPopupScene
    {
        public static void Build(Entry entry, Transform hud)
        {
            var popupObject = Obj("InfoPopup", entry.popupManager.PopupRoot, false);
            var imageWrapper = Obj("InfoImage", popupObject.transform);
            entry.infoPopup = Add<InfoPopup>(Obj("InfoPopupController"), new {
                popupObject, imageWrapper, image = Add<Image>(imageWrapper),
                titleText = Label(popupObject.transform, "InfoTitle"), contentText = Label(popupObject.transform, "InfoContent"),
            });
            Button(popupObject.transform, "CloseInfo", () => popupObject.SetActive(false));
            Button(hud, "StickmanInfo", entry.stickmanMan.ShowCurrentStickmanDescription);
        }
    }
}
