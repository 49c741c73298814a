// Stand-in for the Unity engine: UnityEngine.UI (Graphic, Image, RawImage, Text, Button, InputField, Toggle, ToggleGroup) and CanvasGroup.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Color colorValue = Color.white;

        public Color color
        {
            get { return colorValue; }
            set { colorValue = value; }
        }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        Sprite spriteValue;
        Sprite overrideSpriteValue;
        float fillAmountValue = 1f;

        public Sprite sprite
        {
            get { return spriteValue; }
            set { spriteValue = value; }
        }

        // Reads back the sprite shown: the override when set, else the sprite.
        public Sprite overrideSprite
        {
            get { return overrideSpriteValue != null ? overrideSpriteValue : spriteValue; }
            set { overrideSpriteValue = value; }
        }

        public float fillAmount
        {
            get { return fillAmountValue; }
            set { fillAmountValue = value < 0f ? 0f : value > 1f ? 1f : value; }
        }
    }

    public class RawImage : MaskableGraphic
    {
        Texture textureValue;

        public Texture texture
        {
            get { return textureValue; }
            set { textureValue = value; }
        }
    }

    public class Text : MaskableGraphic
    {
        string textValue = "";

        public virtual string text
        {
            get { return textValue; }
            set { textValue = value ?? ""; }
        }
    }

    public class Selectable : UIBehaviour
    {
        // The Image drawn for it: the one on its own object.
        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent onClickValue = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return onClickValue; }
        }
    }

    public class InputField : Selectable
    {
        string textValue = "";

        // The Text that draws the value (set in the editor); it shows each new value, as in Unity.
        public Text textComponent;

        public string text
        {
            get { return textValue; }
            set
            {
                textValue = value ?? "";
                if (textComponent != null) textComponent.text = textValue;
            }
        }
    }

    public class Toggle : Selectable
    {
        bool isOnValue;
        ToggleGroup groupValue;

        public ToggleGroup group
        {
            get { return groupValue; }
            set
            {
                groupValue = value;
                if (value != null && isOnValue) value.TurnOthersOff(this);
            }
        }

        // Turning a toggle on turns the others of its group off.
        public bool isOn
        {
            get { return isOnValue; }
            set
            {
                isOnValue = value;
                if (value && groupValue != null) groupValue.TurnOthersOff(this);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        // The toggles of this group that are active in the scene (Unity registers them on enable).
        List<Toggle> Members()
        {
            var all = new List<Toggle>();
            Scene.Collect(all, true);
            return all.FindAll(t => t.group == this && t.isActiveAndEnabled);
        }

        internal void TurnOthersOff(Toggle on)
        {
            foreach (var t in Members())
                if (!ReferenceEquals(t, on) && t.isOn) t.isOn = false;
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            return Members().FindAll(t => t.isOn);
        }
    }
}
