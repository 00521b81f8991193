/*
 * Holds the in-game container objects for actor info, guns, captured actors, bullets, fish and
 * lighting effects, plus a fire-control hit area. Each one is built the first time its property is
 * read and cached in a private field. Start reads every property so all of them exist once the
 * scene starts. Other code then places spawned objects under these containers through the
 * properties.
 */
using UnityEngine;

namespace ObroTor
{
    public class InGameManager : Singleton<InGameManager>
    {
        #region Instance

        GameObject actorInfoContainerObject;
        [HideInInspector()]
        public GameObject ActorInfoContainObject
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed object as null, so a
                // container destroyed elsewhere is rebuilt on the next read.
                if (actorInfoContainerObject == null)
                {
                    actorInfoContainerObject = MiniDragonUtils.CreateGameObjectNonPrefab(this.gameObject);
                    actorInfoContainerObject.name = "ActorInfoContainer";
                }
                return actorInfoContainerObject;
            }
        }

        GameObject gunContainerObject;
        [HideInInspector()]
        public GameObject GunContainObject
        {
            get
            {
                if (gunContainerObject == null)
                {
                    gunContainerObject = MiniDragonUtils.CreateGameObjectNonPrefab(this.gameObject);
                    gunContainerObject.name = "GunContainerContainer";
                }
                return gunContainerObject;
            }
        }

        GameObject apprehendActorContainerObject;
        [HideInInspector()]
        public GameObject ApprehendActorContainerObject
        {
            get
            {
                if (apprehendActorContainerObject == null)
                {
                    apprehendActorContainerObject = MiniDragonUtils.CreateGameObjectNonPrefab(this.gameObject);
                    apprehendActorContainerObject.name = "ApprehendActorContainer";
                }
                return apprehendActorContainerObject;
            }
        }

        GameObject bulletContainerObject;
        [HideInInspector()]
        public GameObject BulletContainerObject
        {
            get
            {
                if (bulletContainerObject == null)
                {
                    bulletContainerObject = MiniDragonUtils.CreateGameObjectNonPrefab(this.gameObject);
                    bulletContainerObject.name = "BulletContainer";
                }
                return bulletContainerObject;
            }
        }

        GameObject fishContainerObject;
        [HideInInspector()]
        public GameObject FishContainObject
        {
            get
            {
                if (fishContainerObject == null)
                {
                    fishContainerObject = MiniDragonUtils.CreateGameObjectNonPrefab(this.gameObject);
                    fishContainerObject.name = "FishContainerContainer";
                }
                return fishContainerObject;
            }
        }

        GameObject lightinglContainerObject;
        [HideInInspector()]
        public GameObject LightingContainerObject
        {
            get
            {
                if (lightinglContainerObject == null)
                {
                    lightinglContainerObject = MiniDragonUtils.CreateGameObjectNonPrefab(this.gameObject);
                    lightinglContainerObject.name = "LightingContainer";
                }
                return lightinglContainerObject;
            }
        }

        GameObject fireControlObject;
        [HideInInspector()]
        public GameObject FireControlObject
        {
            get
            {
                // Gives the fire control a RectTransform and a BoxCollider2D the size of the
                // canvas, raised 60 units, so that the collider can receive input over the play
                // area.
                if (fireControlObject == null)
                {
                    fireControlObject = MiniDragonUtils.CreateGameObjectNonPrefab(this.gameObject);
                    fireControlObject.name = "FireControl";
                    fireControlObject.AddComponent<RectTransform>();
                    fireControlObject.AddComponent<BoxCollider2D>();
                    // A camWidth of zero is taken to mean Constant has not been initialised, and
                    // the canvas size is read only after InitConstant has run.
                    if (Constant.instance.camWidth == 0) Constant.instance.InitConstant();
                    fireControlObject.GetComponent<BoxCollider2D>().size = new Vector2(Constant.instance.canvasWidth, Constant.instance.canvasHeight);
                    fireControlObject.GetComponent<BoxCollider2D>().offset = new Vector2(0,60);
                }
                return fireControlObject;
            }
        }


        #endregion

        void Start()
        {
            CreateContainObject();
        }

        void CreateContainObject()
        {
            // The locals are discarded; each read exists only to trigger creation through its
            // property getter.
            var fishContainerObject = FishContainObject;

            var bulletContainerObject = BulletContainerObject;

            var lightingContainerObject = LightingContainerObject;

            var fireControlObject = FireControlObject;

            var apprehendActorContainerObject = ApprehendActorContainerObject;

            var gunContainerObject = GunContainObject;

            var actorInfoContainerObject = ActorInfoContainObject;

        }

        public void Hide()
        {

        }

        void Update()
        {
        }
    }
}
