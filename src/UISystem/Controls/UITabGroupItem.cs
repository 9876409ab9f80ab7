/*
 * Represents one collapsible group header. It reports its own click, together with its index, to
 * whatever listener is assigned. Its isOpen property shows or hides the sub-tab root and replays
 * the child tweens each time it opens.
 */
using UnityEngine;
using System;

namespace UISystem.Controls
{
    public class UITabGroupItem : MonoBehaviour
    {
        [SerializeField]
        private GameObject subTabRoot = null;
        [HideInInspector]
        public Action<int, UITabGroupItem> OnClickEvent = null;
        public UITabControl tabControl = null;
        int index_ = -1;
        bool isOpen_ = false;
        public UITweener[] tweeners = null;

        protected void Awake()
        {
            // Inactive children are included, so tweens under a hidden subTabRoot are still found.
            tweeners = GetComponentsInChildren<UITweener>(true);
        }
        private void OnClick()
        {
            if (OnClickEvent != null)
                OnClickEvent(index, this);
        }
        private void PlayTween()
        {
            for (int i = 0; i < tweeners.Length; i++)
            {
                // Resetting before Play(true) restarts each tween forward from its beginning, even
                // when it is mid-play or already finished.
                tweeners[i].ResetToBeginning();
                tweeners[i].Play(true);
            }
        }
        public bool isOpen
        {
            get { return isOpen_; }
            set
            {
                isOpen_ = value;
                subTabRoot.SetActive(isOpen_);
                if (isOpen_)
                    PlayTween();
            }
        }

        public int index
        {
            get { return index_; }
            set { index_ = value; }
        }
    }
}
