/*
 * Reports progress from SevenZip coding as processed size over total size, storing the fraction in
 * progress and passing it to the optional callback on each update.
 */
using UnityEngine;
using System;
using SevenZip;

namespace Framework.Helper
{
    public class CodeProgress : ICodeProgress
    {
        public float progress;
        System.Action<float> callback;

        public CodeProgress()
        {

        }

        public CodeProgress(System.Action<float> callback)
        {
            this.callback = callback;
        }

        public void SetProgress(long totalSize, long currSize)
        {
            // A zero total gives 0 instead of dividing by zero; otherwise 50 of 200 gives 0.25.
            if (totalSize == 0)
            {
                progress = 0;
            }
            else
            {
                progress = (float)currSize / totalSize;
            }

            if (callback != null)
            {
                callback(progress);
            }
        }
    }
}
