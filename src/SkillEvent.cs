/*
 * An event carrying a type name plus either the effect control or free data. BaseParticleControl
 * dispatches OVER when its timed clear runs.
 */
using UnityEngine;

public class SkillEvent: NewBaseEvent {

	public static string COMPLETE = "complete";
	public static string OVER = "OVER";

	public string type;
	public BaseParticleControl PCtrl;
	public object data;

	public SkillEvent(string type,BaseParticleControl pctrl):base(type){
		this.type = type;
		PCtrl = pctrl;
	}

	public SkillEvent(string type,object data):base(type){
		this.type=type;
		this.data=data;
	}
}
