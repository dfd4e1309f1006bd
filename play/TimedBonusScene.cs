using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Play.Inspector;
using static Play.Scenes;

namespace Play
{
    /// <summary>The timed bonus offers that TimedBonusManager shows: an offer with its countdown bar, and the bonus it plays after the ad.</summary>
    public static class TimedBonusScene
    {
        public static void Build(Entry entry, Transform hud)
        {
            var offerObject = Obj("TimedBonusOffer", hud, false);
            var progressImage = Add<Image>(Obj("TimedBonusProgress", offerObject.transform));
            progressImage.type = Image.Type.Filled;

            // Its bonus takes a share of the stickman's health, whose coins go to the storage; then the offer ends.
            var reduceHealthObject = Obj("ReduceHealthBonus", offerObject.transform);
            var reduceHealth = Add<ReduceHealthBoosterController>(reduceHealthObject, new {
                valueText = Formatted(reduceHealthObject.transform, "ReduceHealthBonusValue", "-{0}% health") });
            var onPlayOffer = new UnityEvent();
            var reduceHealthBonus = Add<TimedBonus>(reduceHealthObject, new { onPlayOffer });

            var offer = Add<TimedBonusRandom>(offerObject, new { progressImage, offerTimeOut = 10f, bonuses = new List<TimedBonus> { reduceHealthBonus } });
            onPlayOffer.AddListener(reduceHealth.ReduceHealth);
            onPlayOffer.AddListener(offer.Finish);
            Button(offerObject.transform, "AcceptTimedBonus", offer.AcceptOffer);
            Set(entry.timedBonusManager, new { timedBonuses = new List<TimedBonus> { offer } });
        }
    }
}
