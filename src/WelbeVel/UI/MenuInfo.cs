/*
 * Serializable record for one menu: its id, name and rect, UnityEvents for open, disable and
 * close, its MenuState, and a TimeScale that defaults to 1.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace WelbeVel.UI
{
    [Serializable]
    public class MenuInfo
    {
        public string Id;
        public string Name;        

        public RectTransform MenuRect;

        [Space]        
        public UnityEvent MenuOpen;
        public UnityEvent MenuDisable;
        public UnityEvent MenuClosed;

        public MenuState MenuState { get; set; }
        public float TimeScale = 1f;
    }
}
