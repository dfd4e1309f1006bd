/*
 * Shows one of two views depending on whether a tutorial topic has been passed, and stores a pass
 * in PlayerPrefs under a key built from the topic. Init runs in Awake: it builds the key, takes
 * the topic's condition checker from TutorialConditionCheckers, and reads the saved flag. The
 * first Check runs in Awake or in Start, depending on checkOnAwake. While the topic is unpassed
 * and the object is enabled, every OnConditionMightChanged event from the checker runs Check
 * again. Once the topic is passed, the flag is saved, the passed view is set up, onPassed fires
 * and the object stops listening.
 */
using UnityEngine;
using UnityEngine.Events;

namespace BS
{
    public class TutorialObject : MonoBehaviour
    {
        private enum ViewState
        {
            None = 0,
            Passed,
            Unpassed,
        }

        /// <summary>
        /// Filled with the topic's integer value, so topic 3 gives the key Tutorial_3_passed.
        /// </summary>
        private const string TopicKey = "Tutorial_{0}_passed";

        [Space]
        [SerializeField] private bool checkOnAwake = true;

        [Header("---TutorialObject")]
        [SerializeField] private TutorialTopic topic;

        [Space]
        [SerializeField] private GameObject attachedObject;

        [Space]
        [SerializeField] private UnityEvent onPassedStartDelegate;
        [SerializeField] private UnityEvent passedDelegate;
        [SerializeField] private UnityEvent onPassed;

        [Space]
        [SerializeField] private UnityEvent onUnpassedStartDelegate;
        [SerializeField] private UnityEvent unpassedDelegate;

        private string topicKey;
        /// <summary>
        /// Set from saved data at Init or by SetAsPassed. It keeps OnEnable from subscribing and
        /// makes Check go straight to the passed view.
        /// </summary>
        private bool passedLastCheck;
        /// <summary>
        /// Starts as None, so the first setup of either view always runs. A later call for the view
        /// already shown returns at once, so its delegates do not fire twice in a row.
        /// </summary>
        private ViewState lastViewState;
        private ConditionChecker conditionChecker;

        /// <summary>
        /// Init has to run here, because Unity calls OnEnable right after Awake and OnEnable reads
        /// conditionChecker.
        /// </summary>
        public void Awake()
        {
            this.Init();

            if (this.checkOnAwake)
            {
                this.Check(isFirstCheck: true);
            }
        }

        /// <summary>
        /// Runs the first check only when Awake skipped it, so exactly one of Awake or Start does
        /// the first check.
        /// </summary>
        public void Start()
        {
            if (!this.checkOnAwake) 
            {
                this.Check(isFirstCheck: true);
            }
        }

        /// <summary>
        /// Subscribes only while unpassed; a topic already passed at Init never listens.
        /// </summary>
        public void OnEnable()
        {
            if (!this.passedLastCheck)
            {
                this.conditionChecker.OnConditionMightChanged += this.ConditionChecker_OnConditionMightChanged;
            }
        }

        public void OnDisable()
        {
            this.conditionChecker.OnConditionMightChanged -= this.ConditionChecker_OnConditionMightChanged;
        }

        /// <summary>
        /// Returns early once passed, so the save and onPassed happen at most once per instance.
        /// </summary>
        public void SetAsPassed()
        {
            if (this.passedLastCheck) return;

            PlayerPrefs.SetInt(this.topicKey, 1);
            PlayerPrefs.Save();

            this.SetupPassedState(isFirstCheck: false);
            this.OnPassed();

            this.passedLastCheck = true;
            // Stops listening because no further checks are needed after a pass; OnEnable will not
            // subscribe again while passedLastCheck is true.
            this.conditionChecker.OnConditionMightChanged -= this.ConditionChecker_OnConditionMightChanged;
        }

        /// <summary>
        /// The start delegate runs only on the first check, before the attached object is shown and
        /// passedDelegate fires.
        /// </summary>
        protected void SetupPassedState(bool isFirstCheck)
        {
            if (this.lastViewState == ViewState.Passed) return;

            if (isFirstCheck)
            {
                this.onPassedStartDelegate?.Invoke();
            }

            if (this.attachedObject != null)
            {
                this.attachedObject?.SetActiveExtend(true);
            }

            this.passedDelegate?.Invoke();

            this.lastViewState = ViewState.Passed;
        }

        protected void SetupUnpassedState(bool isFirstCheck)
        {
            if (this.lastViewState == ViewState.Unpassed) return;

            if (isFirstCheck)
            {
                this.onUnpassedStartDelegate?.Invoke();
            }

            if (this.attachedObject != null)
            {
                this.attachedObject?.SetActiveExtend(false);
            }

            this.unpassedDelegate?.Invoke();

            this.lastViewState = ViewState.Unpassed;
        }

        protected void OnPassed()
        {
            this.onPassed?.Invoke();
        }

        /// <summary>
        /// A known pass only refreshes the view and skips SetAsPassed. A new pass, from saved data
        /// or the checker, goes through SetAsPassed, which sets up the view with isFirstCheck
        /// false, so onPassedStartDelegate is not invoked then. Otherwise the unpassed view is
        /// shown.
        /// </summary>
        private void Check(bool isFirstCheck)
        {
            if(this.passedLastCheck)
            {
                this.SetupPassedState(isFirstCheck);
                return;
            }

            if(this.IsPassed())
            {
                this.SetAsPassed();
                return;
            }

            this.SetupUnpassedState(isFirstCheck);
        }

        /// <summary>
        /// Saved data is read first; the condition checker runs only when no pass is saved.
        /// </summary>
        private bool IsPassed()
        {
            return 
                this.IsPassedAccordingToSavedData() 
                ||
                this.conditionChecker.Check();
        }

        private bool IsPassedAccordingToSavedData()
        {
            return PlayerPrefs.GetInt(this.topicKey, 0) == 1;
        }

        private string GetKey(TutorialTopic tutorialTopic)
        {
            return string.Format(TopicKey, (int)tutorialTopic);
        }

        private void Init()
        {
            this.topicKey = this.GetKey(this.topic);

            this.conditionChecker = TutorialConditionCheckers.checkers[this.topic];
            // Seeded from PlayerPrefs, so a topic passed in an earlier session never subscribes in
            // OnEnable.
            this.passedLastCheck = this.IsPassedAccordingToSavedData();
        }

        private void ConditionChecker_OnConditionMightChanged()
        {
            this.Check(isFirstCheck: false);
        }
    }
}
