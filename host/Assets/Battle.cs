// The Battle assets.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Assets
    {
        static void Battle()
        {
        }
    }
}
