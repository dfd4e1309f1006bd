/*
 * Shows one random tip in a UI Text on Awake, after dropping any tip whose text is empty or only
 * whitespace.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Serialization;

public class TipsAndTricksController : MonoBehaviour
{
    [SerializeField]
    private Text text;
    [SerializeField]
    private List<Tip> tipsList = new List<Tip>();

    public void Awake()
    {
        HideUnavailableOnly();

        if (tipsList.Count > 0)
        {
            // The integer overload's upper bound is exclusive, so every remaining index can be
            // chosen.
            int randIndex = UnityEngine.Random.Range(0, tipsList.Count);
            Tip tip = tipsList[randIndex];

            text.text = tip.Content;
        }
        else
        {
            text.text = "";
        }
    }

    private void HideUnavailableOnly()
    {
        // Walks backwards so RemoveAt does not shift entries that have not been checked yet.
        for (int i = tipsList.Count - 1; i >= 0; i--)
        {
            if (string.IsNullOrEmpty(tipsList[i].Content.Trim()))
            {
                tipsList.RemoveAt(i);
            }
        }
    }

    [Serializable]
    private struct Tip
    {
        /// <summary>
        /// FormerlySerializedAs makes data serialized under the name content load into this field.
        /// </summary>
        [Multiline, FormerlySerializedAs("content")]
        public string mobileContent;
        [Multiline]
        public string pcContent;
        public string Content
        {
            get
            {
                return mobileContent;
            }
        }
    }
}
