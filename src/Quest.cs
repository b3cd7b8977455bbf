using Holoville.HOTween;
using UnityEngine;

namespace PriveLio.Quest
{
    public enum STATE
    {
        TRACKING = 0,
        ACHIEVED,
    }

    /// <summary>
    /// A quest tracks the game's events until it is achieved; then it stops tracking, its reward
    /// goes to the wallet and a QuestBanner shows it.
    /// </summary>
    public abstract class Quest
    {
        public abstract int GroupIndex { get; }
        public abstract int Index { get; }
        public abstract string Title { get; }
        public abstract string Description { get; }
        public abstract string RewardItemName { get; }
        public abstract int RewardCount { get; }
        public abstract string ID { get; }
        protected abstract bool IsAchieved { get; }

        public abstract void BeginTracking();
        public abstract void EndTracking();

        private STATE state;

        public STATE State
        {
            get { return state; }
            protected set
            {
                if (state == value)
                    return;

                state = value;
                if (state == STATE.ACHIEVED)
                {
                    EndTracking();
                    Wallet.Gain(RewardItemName, RewardCount, "quest");
                    Wallet.Save();
                    ShowBanner();
                }
            }
        }

        /// <summary>
        /// Called once at start: an achieved quest stays so, any other begins tracking.
        /// </summary>
        public void Initialize()
        {
            if (IsAchieved)
            {
                state = STATE.ACHIEVED;
            }
            else
            {
                state = STATE.TRACKING;
                BeginTracking();
            }
        }

        /// <summary>
        /// The banner stays two seconds, then shrinks away and goes back to the pool.
        /// </summary>
        private void ShowBanner()
        {
            GameObject t_banner = BMPool.GetItem("QuestBanner", null);
            t_banner.GetComponent<QuestBanner>().Set(this);
            t_banner.transform.localScale = Vector3.one;

            Sequence sequence = new Sequence(new SequenceParms().OnComplete(() => { BMPool.Abandon(t_banner); }));
            sequence.Insert(2f, HOTween.To(t_banner.transform, 0.3f, new TweenParms().Prop("localScale", Vector3.zero).Ease(EaseType.EaseInCubic)));
            sequence.Play();
        }
    }
}
