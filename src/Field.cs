/*
 * Grid highlighter, reached through Instance. The cell list is gathered once at Start, so cells
 * added later are not shown. On shows only empty cells, and Off hides them all.
 */
using UnityEngine;

public class Field : MonoBehaviour {

	private Cell[] cells;

	public static Field Instance;

	public Field.State state;

	void Awake()
	{
		Instance = this;
	}
	void Start () 
	{
		cells = FindObjectsOfType<Cell>();
	}
	

	void Update () 
	{
	}

	public void On()
	{
		foreach(var cell in cells)
		{
			if(cell.GetComponent<Cell>().isEmpty())
				cell.renderer.enabled = true;
		}
	}

	public void Off()
	{
		foreach(var cell in cells)
		{
			cell.renderer.enabled = false;
		}
	}

	public enum State
	{
		None, Build
	}
}
