/*
 * Each time the object is enabled, deactivates every listed character and activates one chosen
 * uniformly at random.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FMod
{
    public class ChangeRandomCharacter : MonoBehaviour
    {
        [SerializeField]
        private List<GameObject> characters = new List<GameObject>();


        public void OnEnable()
        {
            SetRandomCharacter();
        }

        public void SetRandomCharacter()
        {
            HideAllCharacters();
            ShowRandomCharacter();
        }


        private void HideAllCharacters()
        {
            foreach (var obj in characters)
            {
                obj.SetActive(false);
            }
        }

        private void ShowRandomCharacter()
        {
            // The integer overload of Random.Range excludes its upper bound, so the index runs
            // from 0 to Count-1; an empty list makes the indexer throw.
            var index = Random.Range(0, characters.Count);
            characters[index].SetActive(true);
        }
    }
}
