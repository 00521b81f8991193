/*
 * Keeps one lazily created, process-wide list of AvatarRadio components and pushes an avatar id to
 * all of them at once. Radios add themselves. SetAvatar also drops entries that compare equal to
 * null, which for Unity objects includes destroyed components.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace CytaLor
{
    public class AvatarManager
    {
        private static AvatarManager instance;
        public static AvatarManager _instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AvatarManager();
                    if (instance.listRadio == null)
                    {
                        instance.listRadio = new List<AvatarRadio>();
                    }
                }
                return instance;
            }
            private set
            {
            }
        }

        public List<AvatarRadio> listRadio;
        /// <summary>
        /// There is no duplicate check, so a radio added twice receives SetAvatar twice.
        /// </summary>
        public void AddRadio(AvatarRadio radio)
        {
            listRadio.Add(radio);
        }
        public void SetAvatar(int id)
        {
            // Walking backward lets RemoveAt run without shifting entries that have not yet been
            // visited.
            for (int i = listRadio.Count - 1; i >= 0; i--)
            {
                if (listRadio[i] == null)
                {
                    listRadio.RemoveAt(i);
                }
                else
                {
                    listRadio[i].SetAvatar(id);
                }
            }
        }
    }
}
