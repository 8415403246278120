/*
 * Holds a 7 by 7 grid of block numbers, one int field per cell, and turns part of it into block
 * objects. MapInit walks columns 0 to 6 and rows 1 to 5, loads the prefab named after each
 * non-zero number, and places it using the POS_X and POS_Y tables. Each block is kept both in
 * MapChip_Obj, at its slot in the walk, and in mapList, in creation order. MoveBlocks, StopBlocks
 * and the crash coroutine repeat the same walk to find each slot again, so the loop order must
 * stay identical in all four.
 */
using UnityEngine;
using System.Collections;

public class MapChips : MonoBehaviour {


	/// <summary>
	/// One slot per visited cell, null for empty cells; a slot index is column * 5 + (row - 1),
	/// e.g. row 3, column 2 is slot 12.
	/// </summary>
	GameObject[] MapChip_Obj;


	//----------------------------------------------
	// void Start()
	//----------------------------------------------
	void Start(){
	}

	//----------------------------------------------
	// void Update()
	//----------------------------------------------
	void Update () {
	}


	//----------------------------------------------
	// CHIPS STRUCT
	//----------------------------------------------
	public int CHIPS_Y00_X00;
	/// <summary>
	/// Each field holds the block number of one cell, named by row and then column; 0 means no
	/// block, and rows 0 and 6 are never turned into objects by the walks below.
	/// </summary>
	public int CHIPS_Y00_X01;
	public int CHIPS_Y00_X02;
	public int CHIPS_Y00_X03;
	public int CHIPS_Y00_X04;
	public int CHIPS_Y00_X05;
	public int CHIPS_Y00_X06;
	public int CHIPS_Y01_X00;
	public int CHIPS_Y01_X01;
	public int CHIPS_Y01_X02;
	public int CHIPS_Y01_X03;
	public int CHIPS_Y01_X04;
	public int CHIPS_Y01_X05;
	public int CHIPS_Y01_X06;
	public int CHIPS_Y02_X00;
	public int CHIPS_Y02_X01;
	public int CHIPS_Y02_X02;
	public int CHIPS_Y02_X03;
	public int CHIPS_Y02_X04;
	public int CHIPS_Y02_X05;
	public int CHIPS_Y02_X06;
	public int CHIPS_Y03_X00;
	public int CHIPS_Y03_X01;
	public int CHIPS_Y03_X02;
	public int CHIPS_Y03_X03;
	public int CHIPS_Y03_X04;
	public int CHIPS_Y03_X05;
	public int CHIPS_Y03_X06;
	public int CHIPS_Y04_X00;
	public int CHIPS_Y04_X01;
	public int CHIPS_Y04_X02;
	public int CHIPS_Y04_X03;
	public int CHIPS_Y04_X04;
	public int CHIPS_Y04_X05;
	public int CHIPS_Y04_X06;
	public int CHIPS_Y05_X00;
	public int CHIPS_Y05_X01;
	public int CHIPS_Y05_X02;
	public int CHIPS_Y05_X03;
	public int CHIPS_Y05_X04;
	public int CHIPS_Y05_X05;
	public int CHIPS_Y05_X06;
	public int CHIPS_Y06_X00;
	public int CHIPS_Y06_X01;
	public int CHIPS_Y06_X02;
	public int CHIPS_Y06_X03;
	public int CHIPS_Y06_X04;
	public int CHIPS_Y06_X05;
	public int CHIPS_Y06_X06;


	//----------------------------------------------
	// POS STRUCT
	//----------------------------------------------
	private const float addval = 64;
	/// <summary>
	/// Local positions by row and column index, 128 apart; e.g. row 1, column 0 places a block at
	/// (-384, 448). Only entries 1 to 5 of POS_Y and 0 to 6 of POS_X are reached.
	/// </summary>
	private float[] POS_Y = {576, 448, 320, 192, 64, -64, -192, -320};
	private float[] POS_X = {-384, -256, -128,  0,    128,  256,  384, 512 };

	//MapManager
	private const int X_Start = 0;
	/// <summary>
	/// The walks cover columns X_Start up to but not including X_Limit, and rows Y_Start up to but
	/// not including Y_Limit: 7 columns by 5 rows, 35 cells.
	/// </summary>
	private const int X_Limit = 7;
	private const int Y_Start = 1;
	private const int Y_Limit = 6;

	//Map Dictionary
	System.Collections.ArrayList mapList = new System.Collections.ArrayList();
	
	//Map enum
	public enum MapType : byte {
		MainMode,
		TagMode,
		None,
	}
	public enum MapTagType : byte {
		DoubleTarget,
		SingleUpTarget,
		SingleDownTarget,	
		FreeMoveTarget,		
	}

	//インスペクタから変更可能
	public MapType mapType;
	public MapTagType mapTagType;


	//----------------------------------------------
	// SEACH OBJ INDEX
	//----------------------------------------------
	public int SearchChipIndex(GameObject compare){
		// This is the position in mapList, which counts only created blocks, so it differs from
		// the MapChip_Obj slot whenever an earlier cell is empty. It returns -1 when the object is
		// not in the list, including after MapInit or a crash has cleared it.
		return mapList.IndexOf(compare);
	}

	//----------------------------------------------
	// SEACH OBJ DATA METHOD
	//----------------------------------------------
	public GameObject SearchChipObject(int index){
		// An index outside 0 to Count - 1 makes the ArrayList throw ArgumentOutOfRangeException.
		return (mapList[index] as GameObject);
	}
	//
	//----------------------------------------------
	// MAKE CHIPS FROM OBJ METHOD
	//----------------------------------------------
	GameObject ChipMake(int _i, float _y, float _x, int _index, string _name, Object prefabTip){
	
		MapChip_Obj[_i] = Instantiate(prefabTip) as GameObject;
		// Blocks are parented to the transform that gameBase provides, so the POS_X and POS_Y
		// values are local to it.
		MapChip_Obj[_i].transform.parent =  Singleton<gameBase>.GetInstance().getMapChips_ObjTransform();
		MapChip_Obj[_i].transform.localPosition = new Vector3(_x, _y, 0f);
		MapChip_Obj[_i].transform.localScale    = new Vector3(1f, 1f, 1f);
		MapChip_Obj[_i].name = _name;
		// New blocks start with their animation stopped; MoveBlocks starts it.
		MapChip_Obj[_i].GetComponent< BlockControll >().animation_stop();

		mapList.Add(MapChip_Obj[_i]);

		return MapChip_Obj[_i];
	}



	//----------------------------------------------
	// INIT CHIPS METHOD
	//----------------------------------------------
	public void MapInit(int gameStart){

		// Clearing first makes list positions for this map start at 0.
		mapList.Clear();
        // 50 slots, more than the 35 cells the walk visits.
        MapChip_Obj = new GameObject [50];
		
		int ObjSer = 0;

		for (int x = X_Start; x < X_Limit; x++)
		for (int y = Y_Start; y < Y_Limit; y++) 
		{
			int val = getChipsValue(y, x);

			// The resource path is built from the block number; e.g. 3 loads
			// prefabs/_Blocks/Block_3.
			Object prefabTip = AddDictionary(val);
			if(val != 0){
				ChipMake(
					ObjSer, 
					POS_Y[y], 
					POS_X[x], 
					getChipsValue(y, x),
					"Block_" + y + "_" + x,
					prefabTip
				);
			}
			// The slot counter advances for empty cells too, which keeps slots aligned with the
			// walks in MoveBlocks, StopBlocks and ClushStart.
			ObjSer++;
		}
    }



	//----------------------------------------------
	// Add Dictionary Method
	//----------------------------------------------
	Object AddDictionary(int chipnumber){
		return Resources.Load("prefabs/_Blocks/Block_" + chipnumber);
	}


	//----------------------------------------------
	// Move BLOCK Method
	//----------------------------------------------
	public void MoveBlocks(){
		int count = 0;
		for (int x = X_Start; x < X_Limit; x++)
		for (int y = Y_Start; y < Y_Limit; y++)
		{		
			// Unity's bool test on a slot is false for null and for destroyed blocks, so empty and
			// crashed cells are skipped.
			if(getChipsValue(y, x) != 0 && MapChip_Obj[count]){
				MapChip_Obj[count].GetComponent< BlockControll >().animation_play();
			}
			count++;
		}
	}


	public void StopBlocks(){
		int count = 0;
		for (int x = X_Start; x < X_Limit; x++)
		for (int y = Y_Start; y < Y_Limit; y++)
		{		
			// Same walk and checks as MoveBlocks, but it stops the animation of each remaining
			// block.
			if(getChipsValue(y, x) != 0 && MapChip_Obj[count]){
				MapChip_Obj[count].GetComponent< BlockControll >().animation_stop();
			}
			count++;
		}
	}



	//----------------------------------------------
	// Destroy BLOCK Method
	//----------------------------------------------
	public void CrashBlocks(){
        // The coroutine is started by name, so it can also be stopped by the string ClushStart.
        StartCoroutine("ClushStart");
	}

    /// <summary>
    /// The crash wave runs over several frames; calls to MoveBlocks or StopBlocks in the meantime
    /// still reach blocks that are not yet destroyed.
    /// </summary>
    IEnumerator ClushStart(){
        int count = 0;
        // The list is cleared at once, so the search methods find nothing while blocks are still
        // blasting.
        mapList.Clear();
        for (int x = X_Start; x < X_Limit; x++)
        {
            // The 0.01 second wait before each column makes blocks burst one column at a time,
            // from left to right.
            yield return new WaitForSeconds(0.01f);
            for (int y = Y_Start; y < Y_Limit; y++)
            {
                if (getChipsValue(y, x) != 0 && MapChip_Obj[count])
                {
                    BlockControll bc = MapChip_Obj[count].GetComponent<BlockControll>();
                    // Slots without a BlockControll are neither blasted nor destroyed.
                    if (bc != null)
                    {
                        bc.moveblock_blast();
                        Destroy(MapChip_Obj[count].gameObject);
                    }
                }
                count++;
            }
        }
    }

	//----------------------------------------------
	// [SET/GET]	Chip data send MapManager Method
	//----------------------------------------------
	public void setChipsValue(int _y, int _x, int _param){
		// Each check stands alone and at most one of them matches; any row or column outside 0 to
		// 6 changes nothing.
		if( _y==0 && _x==0){
			CHIPS_Y00_X00 = _param;			
		} 
		if( _y==1 && _x==0){
			CHIPS_Y01_X00 = _param;			
		} 
		if( _y==2 && _x==0){
			CHIPS_Y02_X00 = _param;			
		} 
		if( _y==3 && _x==0){
			CHIPS_Y03_X00 = _param;			
		} 
		if( _y==4 && _x==0){
			CHIPS_Y04_X00 = _param;			
		} 
		if( _y==5 && _x==0){
			CHIPS_Y05_X00 = _param;			
		} 
		if( _y==6 && _x==0){
			CHIPS_Y06_X00 = _param;			
		} 
		
		
		if( _y==0 && _x==1){
			CHIPS_Y00_X01 = _param;			
		} 
		if( _y==1 && _x==1){
			CHIPS_Y01_X01 = _param;			
		} 
		if( _y==2 && _x==1){
			CHIPS_Y02_X01 = _param;			
		} 
		if( _y==3 && _x==1){
			CHIPS_Y03_X01 = _param;			
		} 
		if( _y==4 && _x==1){
			CHIPS_Y04_X01 = _param;			
		} 
		if( _y==5 && _x==1){
			CHIPS_Y05_X01 = _param;			
		} 
		if( _y==6 && _x==1){
			CHIPS_Y06_X01 = _param;			
		} 
		
		
		if( _y==0 && _x==2){
			CHIPS_Y00_X02 = _param;			
		} 
		if( _y==1 && _x==2){
			CHIPS_Y01_X02 = _param;			
		} 
		if( _y==2 && _x==2){
			CHIPS_Y02_X02 = _param;			
		} 
		if( _y==3 && _x==2){
			CHIPS_Y03_X02 = _param;			
		} 
		if( _y==4 && _x==2){
			CHIPS_Y04_X02 = _param;			
		} 
		if( _y==5 && _x==2){
			CHIPS_Y05_X02 = _param;			
		} 
		if( _y==6 && _x==2){
			CHIPS_Y06_X02 = _param;			
		} 
		
		
		if( _y==0 && _x==3){
			CHIPS_Y00_X03 = _param;			
		} 
		if( _y==1 && _x==3){
			CHIPS_Y01_X03 = _param;			
		} 
		if( _y==2 && _x==3){
			CHIPS_Y02_X03 = _param;			
		} 
		if( _y==3 && _x==3){
			CHIPS_Y03_X03 = _param;			
		} 
		if( _y==4 && _x==3){
			CHIPS_Y04_X03 = _param;			
		} 
		if( _y==5 && _x==3){
			CHIPS_Y05_X03 = _param;			
		} 
		if( _y==6 && _x==3){
			CHIPS_Y06_X03 = _param;			
		} 
		
		
		if( _y==0 && _x==4){
			CHIPS_Y00_X04 = _param;			
		} 
		if( _y==1 && _x==4){
			CHIPS_Y01_X04 = _param;			
		} 
		if( _y==2 && _x==4){
			CHIPS_Y02_X04 = _param;			
		} 
		if( _y==3 && _x==4){
			CHIPS_Y03_X04 = _param;			
		} 
		if( _y==4 && _x==4){
			CHIPS_Y04_X04 = _param;			
		} 
		if( _y==5 && _x==4){
			CHIPS_Y05_X04 = _param;			
		} 
		if( _y==6 && _x==4){
			CHIPS_Y06_X04 = _param;			
		} 
		
		
		if( _y==0 && _x==5){
			CHIPS_Y00_X05 = _param;			
		} 
		if( _y==1 && _x==5){
			CHIPS_Y01_X05 = _param;			
		} 
		if( _y==2 && _x==5){
			CHIPS_Y02_X05 = _param;			
		} 
		if( _y==3 && _x==5){
			CHIPS_Y03_X05 = _param;			
		} 
		if( _y==4 && _x==5){
			CHIPS_Y04_X05 = _param;			
		} 
		if( _y==5 && _x==5){
			CHIPS_Y05_X05 = _param;			
		} 
		if( _y==6 && _x==5){
			CHIPS_Y06_X05 = _param;			
		} 
		
		
		if( _y==0 && _x==6){
			CHIPS_Y00_X06 = _param;			
		} 
		if( _y==1 && _x==6){
			CHIPS_Y01_X06 = _param;			
		} 
		if( _y==2 && _x==6){
			CHIPS_Y02_X06 = _param;			
		} 
		if( _y==3 && _x==6){
			CHIPS_Y03_X06 = _param;			
		} 
		if( _y==4 && _x==6){
			CHIPS_Y04_X06 = _param;			
		} 
		if( _y==5 && _x==6){
			CHIPS_Y05_X06 = _param;			
		} 
		if( _y==6 && _x==6){
			CHIPS_Y06_X06 = _param;			
		} 
		
	}
	public int getChipsValue(int _y, int _x){
		// Same layout as setChipsValue; a cell outside 0 to 6 reads as 0, the same as an empty
		// cell.
		if( _y==0 && _x==0){
			return CHIPS_Y00_X00;			
		} 
		if( _y==1 && _x==0){
			return CHIPS_Y01_X00;			
		} 
		if( _y==2 && _x==0){
			return CHIPS_Y02_X00;			
		} 
		if( _y==3 && _x==0){
			return CHIPS_Y03_X00;			
		} 
		if( _y==4 && _x==0){
			return CHIPS_Y04_X00;			
		} 
		if( _y==5 && _x==0){
			return CHIPS_Y05_X00;			
		} 
		if( _y==6 && _x==0){
			return CHIPS_Y06_X00;			
		} 
		
		
		if( _y==0 && _x==1){
			return CHIPS_Y00_X01;			
		} 
		if( _y==1 && _x==1){
			return CHIPS_Y01_X01;			
		} 
		if( _y==2 && _x==1){
			return CHIPS_Y02_X01;			
		} 
		if( _y==3 && _x==1){
			return CHIPS_Y03_X01;			
		} 
		if( _y==4 && _x==1){
			return CHIPS_Y04_X01;			
		} 
		if( _y==5 && _x==1){
			return CHIPS_Y05_X01;			
		} 
		if( _y==6 && _x==1){
			return CHIPS_Y06_X01;			
		} 
		
		
		if( _y==0 && _x==2){
			return CHIPS_Y00_X02;			
		} 
		if( _y==1 && _x==2){
			return CHIPS_Y01_X02;			
		} 
		if( _y==2 && _x==2){
			return CHIPS_Y02_X02;			
		} 
		if( _y==3 && _x==2){
			return CHIPS_Y03_X02;			
		} 
		if( _y==4 && _x==2){
			return CHIPS_Y04_X02;			
		} 
		if( _y==5 && _x==2){
			return CHIPS_Y05_X02;			
		} 
		if( _y==6 && _x==2){
			return CHIPS_Y06_X02;			
		} 
		
		
		if( _y==0 && _x==3){
			return CHIPS_Y00_X03;			
		} 
		if( _y==1 && _x==3){
			return CHIPS_Y01_X03;			
		} 
		if( _y==2 && _x==3){
			return CHIPS_Y02_X03;			
		} 
		if( _y==3 && _x==3){
			return CHIPS_Y03_X03;			
		} 
		if( _y==4 && _x==3){
			return CHIPS_Y04_X03;			
		} 
		if( _y==5 && _x==3){
			return CHIPS_Y05_X03;			
		} 
		if( _y==6 && _x==3){
			return CHIPS_Y06_X03;			
		} 
		
		
		if( _y==0 && _x==4){
			return CHIPS_Y00_X04;			
		} 
		if( _y==1 && _x==4){
			return CHIPS_Y01_X04;			
		} 
		if( _y==2 && _x==4){
			return CHIPS_Y02_X04;			
		} 
		if( _y==3 && _x==4){
			return CHIPS_Y03_X04;			
		} 
		if( _y==4 && _x==4){
			return CHIPS_Y04_X04;			
		} 
		if( _y==5 && _x==4){
			return CHIPS_Y05_X04;			
		} 
		if( _y==6 && _x==4){
			return CHIPS_Y06_X04;			
		} 
		
		
		if( _y==0 && _x==5){
			return CHIPS_Y00_X05;			
		} 
		if( _y==1 && _x==5){
			return CHIPS_Y01_X05;			
		} 
		if( _y==2 && _x==5){
			return CHIPS_Y02_X05;			
		} 
		if( _y==3 && _x==5){
			return CHIPS_Y03_X05;			
		} 
		if( _y==4 && _x==5){
			return CHIPS_Y04_X05;			
		} 
		if( _y==5 && _x==5){
			return CHIPS_Y05_X05;			
		} 
		if( _y==6 && _x==5){
			return CHIPS_Y06_X05;			
		} 
		
		
		if( _y==0 && _x==6){
			return CHIPS_Y00_X06;			
		} 
		if( _y==1 && _x==6){
			return CHIPS_Y01_X06;			
		} 
		if( _y==2 && _x==6){
			return CHIPS_Y02_X06;			
		} 
		if( _y==3 && _x==6){
			return CHIPS_Y03_X06;			
		} 
		if( _y==4 && _x==6){
			return CHIPS_Y04_X06;			
		} 
		if( _y==5 && _x==6){
			return CHIPS_Y05_X06;			
		} 
		if( _y==6 && _x==6){
			return CHIPS_Y06_X06;			
		} 
		
		return 0;
	}








}
