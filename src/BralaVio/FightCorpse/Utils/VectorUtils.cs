using UnityEngine;

namespace BralaVio.FightCorpse.Utils
{
    public static class VectorUtils
    {
        // "x,y" or "x,y,z"
        public static Vector3 String2Vet3(string str)
        {
            // A missing z becomes 0, so "1,2" gives (1,2,0); float.Parse uses the current culture.
            string[] arr = str.Split(',');
            return new Vector3(float.Parse(arr[0]), float.Parse(arr[1]), arr.Length > 2 ? float.Parse(arr[2]) : 0f);
        }
    }
}
