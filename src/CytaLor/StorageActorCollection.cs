/*
 * Lazily created shared registry of seated actors. Each record pairs a Transform with an id, a
 * nickname and a seat number. Lookups scan the list in insertion order and return the first match,
 * so a duplicate added later is never found. ClearList empties it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CytaLor
{
    public class StoragePosActor
    {
        public Transform pos;
        public int id;
        public int sittingId;
        public string nickName;

        public StoragePosActor(Transform pos, int id, string nickName, int sittingId)
        {
            this.pos = pos;
            this.id = id;
            this.nickName = nickName;
            this.sittingId = sittingId;
        }
    }

    public class StorageActorCollection
    {
        static StorageActorCollection instance = null;

        List<StoragePosActor> listActor = new List<StoragePosActor>();

        /// <summary>
        /// Creates the single instance on first access; the setter does nothing.
        /// </summary>
        public static StorageActorCollection _instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new StorageActorCollection();
                }
                return instance;
            }
            private set { }
        }

        /// <summary>
        /// Appends without checking for an existing id or name.
        /// </summary>
        public void AddStorageActorCollection(Transform pos , int id, string nickName, int sittingId)
        {
            StoragePosActor storagePosActor = new StoragePosActor(pos, id, nickName, sittingId);
            listActor.Add(storagePosActor);
        }

        public Transform FindPosActorById(int id)
        {
            for (int i = 0; i < listActor.Count; i++)
            {
                if (listActor[i].id == id)
                {
                    return listActor[i].pos;
                }
            }
            // Returns null when no actor has the id, so callers must check.
            return null;
        }

        public Transform FindPosActorByName(string name)
        {
            for (int i = 0; i < listActor.Count; i++)
            {
                // nickName must be non-null for every stored entry, since Equals is called on it.
                if (listActor[i].nickName.Equals(name))
                {
                    return listActor[i].pos;
                }
            }
            return null;
        }

        public int GetSittingIdById(int id)
        {
            for (int i = 0; i < listActor.Count; i++)
            {
                if (listActor[i].id == id)
                {
                    return listActor[i].sittingId;
                }
            }
            // Unknown ids fall back to seat 1 rather than an error value.
            return 1;
        }

        public void ClearList()
        {
            listActor.Clear();
        }
    }
}
