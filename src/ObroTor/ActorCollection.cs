/*
 * Keeps the client's list of players in a room, looked up by peerId for creation and removal and
 * by sittingId for bullets. CreateActor builds each actor with the main actor's sitting id, so the
 * game logic's mainActor must already be set when it is called; the bulk creator takes the main
 * actor's properties directly instead. Removal always disposes an actor before dropping it from
 * the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ObroTor
{
    public class ActorCollection : List<Actor>
    {
        /// <summary>
        /// Back-reference handed to every Actor created here; its mainActor supplies the viewing
        /// seat in CreateActor.
        /// </summary>
        private BancaGameLogic banCaGameLogic;

        public ActorCollection(BancaGameLogic banCaGameLogic)
        {
            this.banCaGameLogic = banCaGameLogic;
        }

        public bool CreateActor(ActorProperties actorProperties, out Actor actor)
        {
            actor = null;

            // A peerId that is already present is rejected: actor stays null, nothing is added and
            // the caller gets false.
            if (CheckActorExistsInRoom(actorProperties.peerId) == true)
                return false;

            actor = new Actor(actorProperties, banCaGameLogic.mainActor.ActorProperties.sittingId, banCaGameLogic);
            Add(actor);

            return true;
        }

        public bool CheckActorExistsInRoom(long playerId)
        {
            if (this.Exists(a => a.ActorProperties.peerId == playerId))
                return true;

            return false;
        }

        public Actor GetActorByPlayerId(long actorId)
        {
            return this.FirstOrDefault(a => a.ActorProperties.peerId == actorId);
        }

        public Actor GetActorBySittingId(int sittingId)
        {
            return this.FirstOrDefault(a => a.ActorProperties.sittingId == sittingId);
        }

        public void CreateActorsByActorPropertieArrayWithOutActorId(ActorProperties[] actorPropertiesArray,
            ActorProperties mainActorProperties)
        {
            for (int i = 0; i < actorPropertiesArray.Length; i++)
            {
                // Skips the entry whose peerId matches the main actor, so it is not created twice;
                // the main actor is added separately through CreateMainActor.
                if (actorPropertiesArray[i].peerId != mainActorProperties.peerId)
                    Add(new Actor(actorPropertiesArray[i], mainActorProperties.sittingId, banCaGameLogic));
            }
        }

        public MainActor CreateMainActor(ActorProperties mainProperties, bool isViewer = false)
        {
            // The viewer flag is written onto the passed properties object itself, so the caller's
            // instance carries it afterwards.
            mainProperties.isViewer = isViewer;
            MainActor mainActor = new MainActor(mainProperties, banCaGameLogic);
            Add(mainActor);
            return mainActor;
        }

        public void RemoveAllPlayer()
        {
            for (int i = 0; i < Count; i++)
            {
                // Every actor, the main actor included, is disposed before Clear empties the list.
                this[i].Dispose();
            }
            Clear();
        }

        public void RemoveActor(ActorProperties actorProperties)
        {
            // Matching is by peerId only; an unknown peer is ignored.
            Actor actor = this.FirstOrDefault(a => a.ActorProperties.peerId == actorProperties.peerId);

            if (actor != null)
            {
                actor.Dispose();
                Remove(actor);
            }
        }
    }
}
