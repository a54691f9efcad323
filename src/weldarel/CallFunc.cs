/*
 * Queued action that calls a stored delegate with its stored data when executed. Each constructor
 * fills one of three delegate and data pairs: a list, an array or a single object. execute calls
 * each pair whose delegate and data are both non-null, then sets isDone. A null data argument
 * therefore skips the callback while the action still completes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace weldarel
{
    public class CallFunc : GGAction
    {
        public delegate void CallBack(List<object> data);
        public CallBack mCall;
        public List<object> mData;

        public delegate void CallBack1(object[] data);
        public CallBack1 mCall1;
        public object[] mData1;

        public delegate void CallBack2(object data);
        public CallBack2 mCall2;
        public object mData2;
        
        public CallFunc(CallBack mCall,List<object> mData)
        {
            this.mCall=mCall;
            this.mData=mData;
        }
        public CallFunc(CallBack1 mCall1, object[] mData1) 
        {
            this.mCall1 = mCall1;
            this.mData1 = mData1;
        }
        public CallFunc(CallBack2 mCall2, object mData2)
        {
            this.mCall2 = mCall2;
            this.mData2 = mData2;
        }

        public override void execute() 
        {
            if (mCall != null && mData != null)
            {
                mCall(mData);
            }          
            if (mCall1 != null && mData1 != null)
            {
                mCall1(mData1);

            }          
            if (mCall2 != null && mData2 != null)
            {
                mCall2(mData2);

            }
            isDone = true;
        }
    }
}
