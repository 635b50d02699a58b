using UnityEngine;

public class MaterialDepotToDepot : MonoBehaviour 
{
	void OnClick()
	{
		Base.GetInit().GetWindow("Panel-Material-Depot").SetActive(false);
		Base.GetInit().GetWindow("Panel-DepotWindow").SetActive(true);
	}
}
