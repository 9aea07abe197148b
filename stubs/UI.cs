// Stand-in for the engine's UI and sprite classes (not the engine itself): CanvasGroup, Sprite,
// SpriteRenderer, SpriteAtlas, PointerEventData, and UnityEngine.UI's Graphic, Image, Text, Selectable and
// Button. Nothing is drawn; the values the game sets are kept for reading.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Sprite : Object
    {
        /// <summary>Stand-in only: a blank sprite of that name.</summary>
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        private Dictionary<string, Sprite> m_Sprites = new Dictionary<string, Sprite>();

        /// <summary>A blank sprite of that name.</summary>
        public Sprite GetSprite(string name)
        {
            Sprite sprite;
            if (!m_Sprites.TryGetValue(name, out sprite)) m_Sprites[name] = sprite = new Sprite(name);
            return sprite;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        private float m_FillAmount = 1;

        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }
    }

    public class Text : Graphic
    {
        public string text;
    }

    public struct SpriteState
    {
        public Sprite pressedSprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public SpriteState spriteState;

        /// <summary>The object's Image.</summary>
        public Image image { get { return GetComponent<Image>(); } }

        /// <summary>Its own flag, and every CanvasGroup above it allowing interaction.</summary>
        public bool IsInteractable()
        {
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.interactable) return false;
            }
            return true;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }
    }

    public class Button : Selectable
    {
        [NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private List<Action> m_Listeners = new List<Action>();

            public void AddListener(Action call) { m_Listeners.Add(call); }

            public void Invoke()
            {
                foreach (Action call in m_Listeners.ToArray()) call();
            }
        }
    }
}
