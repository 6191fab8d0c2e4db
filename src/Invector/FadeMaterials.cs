/*
 * Serializable record pairing a renderer with its original materials, fade materials and alpha
 * values.
 */
using System;
using UnityEngine;

namespace Invector
{
    [Serializable]
    public class FadeMaterials
    {
        public Renderer renderer;

        public Material[] originalMaterials;

        public Material[] fadeMaterials;

        public float[] originalAlpha;
    }
}
