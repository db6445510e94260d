using UnityEngine;

/// <summary>
/// Куда возвращаться из окна 
/// </summary>
public struct HideDlgStruct
{
    public DlgBase hide_dlg;	//На сцене этот диалог скрыли при его открытии (можно вернуться в него назад)
    public SceneLocationId last_location;	//	Id последней выбранной локации
    public bool reopened_from_another_dlg;	//Признак того, что этот диалог был скрыт а потом переоткрыт из другого диалога
	
	//контруктор
	public HideDlgStruct(DlgBase hide_dlg, bool reopened_from_another_dlg, SceneLocationId last_location )
	{
		// The constructor takes the flag second and the location last, which is not the field
		// order.
		this.hide_dlg = hide_dlg;
		this.reopened_from_another_dlg = reopened_from_another_dlg;
        this.last_location = last_location;
	}
};
