/*
 * Shows a no-button alert with percentage progress while a list of bundle loaders runs, polling
 * every tenth of a second on a coroutine hosted by the alert. Progress is weighted by each
 * bundle's size. When loading ends, or HideLoading stops the loop, onComplete fires and the alert
 * is recycled to the pool. Nothing happens when resources are used instead of bundles, or when the
 * phase is Getting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;
using UnityEngine;
using Basic;
using Basic.Managers;
using Basic.Utils;
using Basic.Sdk;
using Basic.UI;


public class LoadingAssetsAlert
{
	public enum Phase
	{
		Loading,
		Getting
	}
	
	public Phase phase;
	public int mTotalCountInGetting = 1;
	
	public int mGetCountInGetting;
	private Alert _alertLoading;
	
	private bool _loading = false;
	public event Action onComplete;
    #region TEST
    public void SetTotal(List<IBundleLoader> als)
	{
        if (GameConfig.USE_RESOURCES)
        {
            return;
        }
        
        // An alert that is already shown is reused rather than fetched again.
        if (_alertLoading == null)
        {
            _alertLoading = Pool.GetUI<Alert>("GUI_Alert_NoBtn");
        }
        _alertLoading.StartCoroutine(_Init(als));

    }
	
    /// <summary>
    /// 重写为文件加载显示进度条
    /// </summary>
    /// <param name="als"></param>
    /// <returns></returns>
    private IEnumerator _Init(List<IBundleLoader> als)
    {
        _loading = true;
        if (phase == Phase.Loading)
        {
            while (!_IsAllLoaded(als) && _loading)
            {
                // The content stays unchanged until progress is above zero; "#00" rounds and pads
                // to two digits, so 0.456 shows "46 %" and 0.052 shows "05 %".
                if (_GetProcess(als) * 100 > 0)
                {
                    _alertLoading.content = (_GetProcess(als) * 100).ToString("#00") + " %";
                }
                yield return new WaitForSeconds(0.1f);
            }
            // onComplete also fires when HideLoading cleared _loading early, not only when every
            // loader has finished.
            if (onComplete != null)
            {
                onComplete();
            }
            HideLoading();
        }
        else
        {
            yield break;
        }
    }

    #endregion 
    public void HideLoading()
	{
		// Clearing _loading ends the _Init loop at its next check.
		_loading = false;
		if (_alertLoading != null)
		{
			Pool.Recycle(_alertLoading.gameObject);
			_alertLoading = null;
		}
	}
    private bool _IsAllLoaded(List<IBundleLoader> als)
    {
        foreach (IBundleLoader subBundleLoader in als)
        {
            if (!subBundleLoader.isLoadEnd)
            {
                return false;
            }
        }
        // An empty list counts as fully loaded.
        return true;
    }
    private float _GetProcess(List<IBundleLoader> als)
    {
        uint totalSize = 0;
        float loadSize = 0;
        for (int i = 0; i < als.Count; i++)
        {
            totalSize += als[i].versionBundle.size;
            loadSize += als[i].versionBundle.size * als[i].GetProgress();
        }
        // Sizes 100 and 300 at progress 1.0 and 0.5 give (100 + 150) / 400 = 0.625; a zero total
        // returns 0 instead of dividing.
        return totalSize > 0 ? loadSize / totalSize : 0;
    }
}
