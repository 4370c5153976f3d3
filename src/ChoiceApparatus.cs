/*
 * A screen controller whose only action sends Esc back to the menu; Awake stores the latest
 * instance in Instance.
 */
using UnityEngine;

public class ChoiceApparatus : BaseController
{
	public static ChoiceApparatus Instance;
	
	private void Awake()
	{
		Instance = this;
	}
	
	public override void Init()
	{
		
	}
	
	public override void Release()
	{
		
	}
	
	public override void Process()
	{
		
	}
	
	public override void OnEsc()
	{
		GameManager.Instance.LayoutTransition(GameManager.Scenes.Menu);
	}
}
