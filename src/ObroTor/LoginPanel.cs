/*
 * An empty MonoBehaviour, so attaching it adds no behavior.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ObroTor
{
    public class LoginPanel : MonoBehaviour
    {
    }
}
