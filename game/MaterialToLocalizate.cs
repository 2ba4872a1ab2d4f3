/*
 * Pairs a material with the Russian and English textures that Localization assigns to it.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterialToLocalizate
{
    public Material material;
    public Texture rusTexture;
    public Texture engTexture;
}
