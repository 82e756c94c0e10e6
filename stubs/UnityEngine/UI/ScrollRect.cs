// Stand-in for Unity's UI ScrollRect (UnityEngine.UI): the content and the scroll position it holds.
namespace UnityEngine.UI
{
    public class ScrollRect : EventSystems.UIBehaviour
    {
        [SerializeField]
        private RectTransform m_Content;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        /// <summary>0 is the left end, 1 the right end.</summary>
        public float horizontalNormalizedPosition { get; set; }
    }
}
