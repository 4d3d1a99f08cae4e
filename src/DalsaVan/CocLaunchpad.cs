/*
 * An empty MonoBehaviour that declares no fields or methods.
 */
using UnityEngine;

namespace DalsaVan
{
    public class CocLaunchpad : MonoBehaviour
    {
    }
}
