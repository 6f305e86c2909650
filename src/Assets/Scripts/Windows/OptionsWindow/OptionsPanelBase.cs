/*
 * Base for one page of the options window. It owns the page's GameObject and the OptionsNode rows
 * created through AddOptionNode. Subclasses build their rows by overriding Init, which the base
 * constructor calls.
 */
using Assets.Scripts.Core.GameObjectManager;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Windows.OptionsWindow
{
    public class OptionsPanelBase
    {
        public GameObject clip;
        public OptionsWindow.OptionPanelE panelType;

        List<OptionsNode> _optionNodeList = new List<OptionsNode>();

        /// <summary>
        /// Init is virtual and runs inside this constructor, so it runs before a subclass
        /// constructor body. Subclass field initializers have already run at that point.
        /// </summary>
        public OptionsPanelBase(GameObject clip, OptionsWindow.OptionPanelE panelType)
        {
            this.clip = clip;
            this.panelType = panelType;

            Init();
        }

        protected virtual void Init()
        {

        }

        protected OptionsNode AddOptionNode(GameObject clip, string label, Action mainClick)
        {
            OptionsNode optionNode = new OptionsNode(clip, mainClick);
            optionNode.SetLabelText(label);
            _optionNodeList.Add(optionNode);
            return optionNode;
        }

        /// <summary>
        /// Resets every row's hover color whenever the page is shown or hidden.
        /// </summary>
        public void SetActive(bool value)
        {
            clip.SetActive(value);
            _optionNodeList.ForEach(e => e.MainButtonHoverExit());
        }

        /// <summary>
        /// Tears down the rows first, then destroys the page's GameObject.
        /// </summary>
        public virtual void Destruct()
        {
            _optionNodeList.ForEach(e => e.Destruct());
            _optionNodeList.Clear();
            NGUITools.Destroy(clip);
        }
    }
}
