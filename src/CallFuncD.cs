/*
 * Runs a stored callback as a GGAction: execute passes the saved data and param to it, then flags
 * the action done.
 */
using UnityEngine;
using weldarel;

public class CallFuncD : GGAction
{
    public delegate void CallBack(object data, object param);
    public CallBack mCall;
    public object mData;
    public object mParam;

    public CallFuncD(CallBack mCall, object mData, object mParam)
        : base()
    {
        this.mCall = mCall;
        this.mData = mData;
        this.mParam = mParam;
    }

    public override void execute()
    {
        mCall(mData, mParam);
        this.isDone = true;
    }
}
