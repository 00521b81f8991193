using UnityEngine;

namespace CytaLor
{
    /// <summary>
    /// Put on a part loaded from a bundle: on start it moves under the scene object that
    /// GameObjectManager keeps for its type, hands its references over, and lets GameObjectManager
    /// do what its action asks.
    /// </summary>
    public class ImportToParentHelper : MonoBehaviour
    {
        public GAMEOBJECT_REFERENCETYPE parentType;
        public ACTION_BUNDLE actionType;

        void Start()
        {
            GameObject parent = GameObjectManager.GetInst().GetParent(parentType);
            if (parent != null)
            {
                transform.SetParent(parent.transform, false);
            }
            SetReference();
            GameObjectManager.GetInst().IvokeAction(actionType, gameObject);
        }

        public virtual void SetReference()
        {
        }
    }
}
