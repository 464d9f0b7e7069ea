// Engine stand-in: Unity's Material; keeps its shader, render queue and properties by name, draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Shader materialShader;
        private int queue = 2000;
        private List<MaterialProperty> properties = new List<MaterialProperty>();

        // The renderer whose own copy this is (see Renderer.material).
        internal Renderer owner;

        // A blank material, as a placeholder asset or a renderer's default: white _Color, no _MainTex.
        internal Material()
        {
            name = "Default-Material";
            materialShader = Shader.Find("Standard");
            SetColor("_Color", Color.white);
            SetTexture("_MainTex", null);
        }

        public Material(Material source)
        {
            name = source.name;
            materialShader = source.materialShader;
            queue = source.queue;
            foreach (MaterialProperty p in source.properties)
            {
                properties.Add(new MaterialProperty { name = p.name, value = p.value, texture = p.texture });
            }
        }

        public Shader shader
        {
            get { return materialShader; }
            set { materialShader = value; }
        }

        public int renderQueue
        {
            get { return queue; }
            set { queue = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        /// <summary>True for a property this material holds a value for.</summary>
        public bool HasProperty(string name)
        {
            // Unity asks the shader whether it declares the property; here a name counts only once
            // a value has been set for it.
            return Find(name) != null;
        }

        public void SetColor(string name, Color value)
        {
            Get(name).value = value;
        }

        public void SetColor(int nameID, Color value)
        {
            SetColor(Shader.PropertyName(nameID), value);
        }

        public Color GetColor(string name)
        {
            MaterialProperty p = Find(name);
            return p != null ? (Color)p.value : new Color(0f, 0f, 0f, 0f);
        }

        public Color GetColor(int nameID)
        {
            return GetColor(Shader.PropertyName(nameID));
        }

        public void SetFloat(string name, float value)
        {
            Get(name).value = new Vector4(value, 0f, 0f, 0f);
        }

        public void SetFloat(int nameID, float value)
        {
            SetFloat(Shader.PropertyName(nameID), value);
        }

        public float GetFloat(string name)
        {
            MaterialProperty p = Find(name);
            return p != null ? p.value.x : 0f;
        }

        public float GetFloat(int nameID)
        {
            return GetFloat(Shader.PropertyName(nameID));
        }

        public void SetVector(string name, Vector4 value)
        {
            Get(name).value = value;
        }

        private void SetTexture(string name, Texture value)
        {
            Get(name).texture = value;
        }

        private Texture GetTexture(string name)
        {
            MaterialProperty p = Find(name);
            return p != null ? p.texture : null;
        }

        private MaterialProperty Find(string name)
        {
            foreach (MaterialProperty p in properties)
            {
                if (p.name == name)
                {
                    return p;
                }
            }
            return null;
        }

        private MaterialProperty Get(string name)
        {
            MaterialProperty p = Find(name);
            if (p == null)
            {
                p = new MaterialProperty { name = name };
                properties.Add(p);
            }
            return p;
        }
    }

    // One named value of a material: a float is held in value.x, a colour or vector in all four.
    [Serializable]
    internal class MaterialProperty
    {
        public string name;
        public Vector4 value;
        public Texture texture;
    }
}
