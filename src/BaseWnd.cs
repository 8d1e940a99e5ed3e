/*
 * Contract for window controllers: a root object, plus open and close hooks in two variants.
 */
using UnityEngine;

public abstract class BaseWnd
{
    public GameObject wnd;

    public abstract void OnOpen();
    public abstract void OnClose();
    public abstract void OnMidOpen();
    public abstract void OnMidClose();

}
