/*
 * Ad contract: preload, show and close, with clearable fail and close events.
 */
using System;

public interface IShowAd
{
    event Action OnFailCallBack;
    event Action OnCloseCallBack;

    void Show();
    void InvokeClose();
    void Preload();
    void ClearFailCallBack();
    void ClearCloseCallBack();
}
