using UnityEngine;

/// <summary>
/// GameObjectを操作する便利スクリプト達
/// </summary>
public static class Util_GameObject {

	/// <summary>
	/// すべての子のレイヤーを変更する   
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="layer">Layer.</param>
	public static void recv_changeChildLayer(GameObject parent, string layer){
		// An unknown layer name gives -1, and then nothing changes.
		int layerNo = LayerMask.NameToLayer(layer);
		if( layerNo < 0 ){
			return;
		}
		recv_changeChildLayer(parent, layerNo);
	}
	
	/// <summary>
	/// レイヤーを再帰的に変更する.
	/// </summary>
	/// <param name="parent">Parent.</param>
	/// <param name="layer">Layer no.</param>
	public static void recv_changeChildLayer(GameObject parent, int layer){
		// Sets the layer on the parent and every descendant, depth first.
		parent.layer = layer;
		for(int i = 0; i < parent.transform.GetChildCount(); ++i){
			recv_changeChildLayer(parent.transform.GetChild(i).gameObject, layer);
		}
	}

}
