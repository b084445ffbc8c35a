using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * Maps multiple submeshes to a combinedMaterial. Used if we can't build a single atlas.
 */
[Serializable]
public class MB_MultiMaterial
{
	public Material combinedMaterial;
	public List<Material> sourceMaterials = new List<Material>();
}
