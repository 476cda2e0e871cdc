/*
 * A hero slot in the team strip. Clicking it asks FormationProxy to remove its hero from the team.
 * MoveTo animates the slot to a position over the layout's moveTime, can fade it out and return it
 * to the pool, and then invokes an optional callback.
 */
using System;
using System.Collections;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

[RequireComponent(typeof(HeroPhoto))]
public class TeamerItem : MonoBehaviour {
    private Layout_TeamerItem _mLayout;
    private Layout_TeamerItem _layout {
        get {
            if (this._mLayout == null) {
                this._mLayout = base.GetComponent<Layout_TeamerItem>();
            }
            return this._mLayout;
        }
    }
    public float moveTime { get { return this._layout.moveTime; } }
	private HeroData _hero;
	public HeroData hero { get { return _hero; } }

    public FormationProxy proxy {
        get { 
            return Facade.Instance.RetrieveProxy(FormationProxy.NAME) as FormationProxy;
        }
    }

	void Awake() {
        Pool.GetComponent<UIEventListener>(this).onClick += this._OnClickTeamerItem;
    }

    void _OnClickTeamerItem(GameObject go) {
        Audio.PlayClickOk();
        proxy.QuitTeam(this._hero);
    }

    /// <summary>
    /// The portrait is redrawn only when a different hero is given.
    /// </summary>
    public void UpdateContent(HeroData hero) {
        if (this._hero != hero) {
            this._hero = hero;
            this.GetComponent<HeroPhoto>().UpdateContent(this._hero);
        }
    }

    public void MoveTo(Vector3 to, bool fadeOut, Action callback, bool isWorldPosMove = false) {
        StartCoroutine(this._Move(to, fadeOut, callback, isWorldPosMove));
    }

    /// <summary>
    /// Position and alpha follow time/moveTime each frame: with moveTime 0.5, after 0.25 s the slot
    /// is halfway and alpha is 0.5. Both Lerp calls clamp the fraction to 1, so the last frame
    /// lands exactly on the target. The first yield means movement starts on the next frame.
    /// </summary>
    IEnumerator _Move(Vector3 to, bool fadeOut, Action callBack, bool isWorldPosMove) {
        Vector3 from = Vector3.zero;
        if (isWorldPosMove) {
            from = this.transform.position;
        } else {
            from = this.transform.localPosition;
        }
        float time = 0f;
        while (time < this.moveTime) {
            yield return null;
            time += Time.deltaTime;
            if (isWorldPosMove) {
                this.transform.position = Vector3.Lerp(from, to, time / this.moveTime);
            } else {
                this.transform.localPosition = Vector3.Lerp(from, to, time / this.moveTime);
            }

            if (fadeOut) {
                float alpha = Mathf.Lerp(1f, 0f, time / this.moveTime);
                // Child widgets are collected again every frame, so widgets added during the move
                // also fade.
                UIWidget[] widgets = this.GetComponentsInChildren<UIWidget>();
                foreach (UIWidget w in widgets) {
                    w.alpha = alpha;
                }
            }
        }

        // A faded slot is recycled before the callback runs, so the callback sees it already back
        // in the pool.
        if (fadeOut) {
            Pool.Recycle(this.gameObject);
        }

        if (callBack != null) {
            callBack();
        }
    }

    void OnDestroy() {
        // Detaches the click handler attached in Awake and releases the hero reference.
        Pool.GetComponent<UIEventListener>(this).onClick -= this._OnClickTeamerItem;
        this._hero = null;
    }
}
