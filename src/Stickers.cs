using UnityEngine;

/// <summary>
/// Sticker sets of one vehicle: each set is one material put on all its sticker renderers.
/// </summary>
public class Stickers : MonoBehaviour {

	public MeshRenderer[] stickerRenderers;
	public Material[] stickerSets;

	public void StickersTexturesChange (int set) {
		for (int i = 0; i < stickerRenderers.Length; i++) {
			stickerRenderers[i].material = stickerSets[set];
		}
	}
}
