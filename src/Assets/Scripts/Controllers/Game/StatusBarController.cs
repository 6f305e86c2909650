/*
 * Manages three status-bar sign containers, for interaction, body interaction and item. Start
 * finds three parent objects by name and loads the same sign prefab under each; every container
 * starts hidden and is initialized with its own controller. Update copies three boolean flags into
 * the containers' active state every frame, so the Hide methods only clear a flag and the change
 * appears on the next Update. The flags start false, so the containers are hidden by default.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Controllers.UObjects;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class StatusBarController : MonoBehaviour
    {
        private GameObject statusBarInteraction;
        private GameObject statusBarBodyInteraction;
        private GameObject statusBarItem;

        private GameObject iteractionSignContainer;
        private UObjectSignController iteractionSignController;

        private GameObject iteractionBodySignContainer;
        private UObjectSignController iteractionBodySignController;

        private GameObject itemSignContainer;
        private UObjectSignController itemSignController;

        /// <summary>
        /// These flags hold the wanted visibility of each container and are read every frame by
        /// Update.
        /// </summary>
        private bool showIteractionSignContainer;
        private bool showIteractionBodySignContainer;
        private bool showItemSignContainer;

        public StatusBarController()
        {

        }

        // Use this for initialization
        private void Start()
        {
            // GameObject.Find returns only active objects, so these three must exist and be active
            // in the scene when Start runs.
            statusBarInteraction = GameObject.Find("StatusBarInteraction");
            statusBarBodyInteraction = GameObject.Find("StatusBarBodyInteraction");
            statusBarItem = GameObject.Find("StatusBarItem");

            iteractionSignContainer = GOManager.LoadFromResources("Stuff/UObjSignContainer", statusBarInteraction);
            // Each container is hidden right after loading, matching its false flag, and only then
            // is its controller initialized with it.
            iteractionSignContainer.SetActive(false);
            iteractionSignController = iteractionSignContainer.GetComponent<UObjectSignController>();
            iteractionSignController.Init(iteractionSignContainer);

            iteractionBodySignContainer = GOManager.LoadFromResources("Stuff/UObjSignContainer", statusBarBodyInteraction);
            iteractionBodySignContainer.SetActive(false);
            iteractionBodySignController = iteractionBodySignContainer.GetComponent<UObjectSignController>();
            iteractionBodySignController.Init(iteractionBodySignContainer);

            itemSignContainer = GOManager.LoadFromResources("Stuff/UObjSignContainer", statusBarItem);
            itemSignContainer.SetActive(false);
            itemSignController = itemSignContainer.GetComponent<UObjectSignController>();
            itemSignController.Init(itemSignContainer);
        }

        // Update is called once per frame
        private void Update()
        {
            // Visibility is applied again every frame from the flags, so any active state set
            // elsewhere is overridden on the next frame.
            if (showIteractionSignContainer)
            {
                iteractionSignContainer.SetActive(true);
            }
            else
            {
                iteractionSignContainer.SetActive(false);
            }

            if (showIteractionBodySignContainer)
            {
                iteractionBodySignContainer.SetActive(true);
            }
            else
            {
                iteractionBodySignContainer.SetActive(false);
            }

            if (showItemSignContainer)
            {
                itemSignContainer.SetActive(true);
            }
            else
            {
                itemSignContainer.SetActive(false);
            }
        }

        // GUI CONTROLL


        public void ShowIteractionBodySign(string text)
        {
        }

        public void ShowItemSign(string text)
        {
        }

        public void ShowPickBodySign(string text)
        {
        }


        public void HideIteractionSign()
        {
            showIteractionSignContainer = false;
        }

        public void HideIteractionBodySign()
        {
            showIteractionBodySignContainer = false;
        }

        public void HideItemSign()
        {
            showItemSignContainer = false;
        }
    }
}
