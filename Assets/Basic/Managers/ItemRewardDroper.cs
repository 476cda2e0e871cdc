/*
 * Animates battle rewards in two phases that share a static list. Drop registers a reward and
 * moves it to its resting spot. A finished pickup or RemoveAll takes it off the list again.
 * PickUpAll staggers the pickups by list order. The list is pruned of destroyed entries before it
 * is counted or walked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Basic.Managers
{
    // A reward dropped in battle (views GUI_DotaCoinReward, GUI_DotaGoodReward with Layout_ItemRewardDroper): Drop
    // lets it fall to its resting place (stayOffset, shifted by shiftCount, kept left of rightBorderX), where it waits;
    // PickUpAll flies every waiting reward to its pickupedPos and recycles it.
    public class ItemRewardDroper : MonoBehaviour
    {
        /// <summary>
        /// Destroyed rewards compare equal to null under Unity's object check, which is what the
        /// RemoveAll(d =&gt; d == null) pruning relies on.
        /// </summary>
        private static readonly List<ItemRewardDroper> _dropped = new List<ItemRewardDroper>();

        public int shiftCount;
        public Vector3 pickupedPos;
        public float rightBorderX;
        public PickUpType type;
        public int rewardCount;
        public int useDefineItemId = -1;

        private Layout_ItemRewardDroper _layout;
        private bool _picking;

        private Layout_ItemRewardDroper layout
        {
            get
            {
                if (_layout == null) _layout = GetComponent<Layout_ItemRewardDroper>();
                return _layout;
            }
        }

        public UISprite rewardIcon
        {
            get { return layout != null ? layout.rewardIcon : null; }
        }

        public static int GetPickUpNum()
        {
            _dropped.RemoveAll(d => d == null);
            return _dropped.Count;
        }

        public static void PickUpAll()
        {
            _dropped.RemoveAll(d => d == null);
            for (int i = 0; i < _dropped.Count; i++) _dropped[i]._PickUp(i);
        }

        public static void RemoveAll()
        {
            foreach (ItemRewardDroper d in _dropped.ToArray())
                if (d != null) Pool.Recycle(d.gameObject);
            _dropped.Clear();
        }

        public static void QteRemoveAll()
        {
            RemoveAll();
        }

        public void Drop()
        {
            // Cleared so that an object reused after an earlier pickup can be picked up again.
            _picking = false;
            if (!_dropped.Contains(this)) _dropped.Add(this);
            Vector3 offset = layout != null ? layout.stayOffset : Vector3.zero;
            // Example: marginRight 20, paddingRight 10 and shiftCount 3 give a margin of 50, so
            // the reward rests no further right than rightBorderX − 50.
            float margin = layout != null ? layout.marginRight + layout.paddingRight * shiftCount : 0f;
            Vector3 rest = transform.localPosition + offset;
            rest.x = Mathf.Min(rest.x, rightBorderX - margin);
            StartCoroutine(_Move(rest, layout != null ? layout.dropTime : 0f, false));
        }

        private void _PickUp(int order)
        {
            // A second PickUpAll while a reward is already flying does not restart its move.
            if (_picking) return;
            _picking = true;
            // Stops a drop still in progress, so two moves do not fight over the position.
            StopAllCoroutines();
            // Example: an interval of 0.1 and order 3 wait 0.3 s before flying.
            float delay = order * (layout != null ? layout.intervalBetweenPicker : 0f);
            StartCoroutine(_PickUpLater(delay));
        }

        private IEnumerator _PickUpLater(float delay)
        {
            if (delay > 0f) yield return new WaitForSeconds(delay);
            yield return _Move(pickupedPos, layout != null ? layout.pickupTime : 0f, true);
        }

        private IEnumerator _Move(Vector3 to, float time, bool recycle)
        {
            Vector3 from = transform.localPosition;
            // A time of 0 skips the loop and snaps straight to the target.
            for (float t = 0f; t < time; t += Time.deltaTime)
            {
                transform.localPosition = Vector3.Lerp(from, to, t / time);
                yield return null;
            }
            transform.localPosition = to;
            if (!recycle) yield break;
            // Taken off the list before recycling, so later counts and PickUpAll calls skip it.
            _dropped.Remove(this);
            Pool.Recycle(gameObject);
        }
    }
}
