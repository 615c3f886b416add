/*
 * Searches a transform's whole subtree depth-first for descendants whose names appear in a list,
 * and can collect the TweenPosition components of those matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BralaVio.FightCorpse.Utils
{
    public static class GetModular
    {
        public static void GetTransformInChild(Transform parent, List<string> names, List<Transform> result)
        {
            // The parent itself is never tested; each match is added before its own descendants
            // are searched.
            foreach (Transform child in parent)
            {
                if (names.Contains(child.name))
                {
                    result.Add(child);
                }
                GetTransformInChild(child, names, result);
            }
        }

        public static void GetTweenPosFormInchild(Transform parent, List<string> names, List<TweenPosition> result)
        {
            List<Transform> found = new List<Transform>();
            GetTransformInChild(parent, names, found);
            foreach (Transform trans in found)
            {
                // Matches that have no TweenPosition are skipped.
                TweenPosition tween = trans.GetComponent<TweenPosition>();
                if (tween != null)
                {
                    result.Add(tween);
                }
            }
        }
    }
}
