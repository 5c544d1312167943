/*
 * Tracks collected puzzle pieces as a 6 by 4 grid of counts, with one row per prize kind (ring,
 * gem, gold, key, bullet, lock) and one column per piece. Awake arranges the inspector label and
 * sprite arrays into grids with the same row order. UpdateValue redraws the labels and sprites
 * from the counts and works out which rows can be exchanged. Other components change puzzle_Data
 * directly and then call UpdateValue. The grid is saved to and read from a delimited string.
 */
using UnityEngine;

public class PrizesManager : MonoBehaviour {
    /// <summary>
    /// One row per prize kind: column 0 holds the gray not-owned sprite, and columns 1 to 4 hold
    /// the owned sprite for each piece.
    /// </summary>
    public string[,] texture_Prizes;
	public UISprite[] changeCoins;
	public UISprite[] changeShake;
	
	public UILabel[] t_Golds;
	public UILabel[] t_Gems;
	public UILabel[] t_Rings;
	public UILabel[] t_Keys;
	public UILabel[] t_Bullets;
	public UILabel[] t_Locks;
	
	public UISprite[] sprite_Golds;
	public UISprite[] sprite_Gems;
	public UISprite[] sprite_Rings;
	public UISprite[] sprite_Keys;
	public UISprite[] sprite_Bullets;
	public UISprite[] sprite_Locks;
	
	private UILabel[,] lab_Prizes;
	private UISprite[,] ui_prizes;
    
    
    private string[] str_Ring = new string[]{
		"ring_gray","ring_green","ring_red","ring_Purple","ring_bule"
	};
	private string[] str_Gold = new string[]{
		"gold_gray","gold_copper","gold_silver","gold_gold","gold_bule"
	};
	private string[] str_Gem = new string[]{
		"gem_gray","gem_red","gem_Purple","gem_green","gem_bule"
	};
	private string[] str_Bullet = new string[]{
		"bullet_gray","bullet_Copper","bullet_silver","bullet_gold","bullet_Red"
	};
	private string[] str_Key = new string[]{
		"key_gray","key_copper","key_silver","key_gold","key_bule"
	};
	private string[] str_Lock = new string[]{
		"lock_gray","lock_cooper","lock_silver","lock_gold","lock_blue"
	};
	
	private string[] str_Coins = new string[]{
		"coin_gray","coin"
	};
	private string[] str_PropDefault = new string[]{
		"shake_gray","bulldozer_gray","wall_gray"
	};
	private string[] str_PropActive = new string[]{
		"shaking coin","bulldozer","wall cion"
	};
	
	/// <summary>
	/// One flag per row, true only when every piece in that row has a positive count.
	/// </summary>
	public bool[] canExchange = new bool[6];

	[HideInInspector]
	public int[,] puzzle_Data = new int[6,4];
	
	void Awake(){
		// Each t_ and sprite_ array must hold at least four entries, one per piece.
		lab_Prizes = new UILabel[6,4];
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 4; j++) {
				if (i == 0) {
					lab_Prizes[i,j] = t_Rings[j];
				}
				if (i == 1) {
					lab_Prizes[i,j] = t_Gems[j];
				}
				if (i == 2) {
					lab_Prizes[i,j] = t_Golds[j];
				}
				if (i == 3) {
					lab_Prizes[i,j] = t_Keys[j];
				}
				if (i == 4) {
					lab_Prizes[i,j] = t_Bullets[j];
				}
				if (i == 5) {
					lab_Prizes[i,j] = t_Locks[j];
				}
			}
		}
		
		ui_prizes = new UISprite[6,4];
		for (int i = 0; i < 6; i++) {
			for (int j = 0; j < 4; j++) {
				if (i == 0) {
					ui_prizes[i,j] = sprite_Rings[j];
				}
				if (i == 1) {
					ui_prizes[i,j] = sprite_Gems[j];
				}
				if (i == 2) {
					ui_prizes[i,j] = sprite_Golds[j];
				}
				if (i == 3) {
					ui_prizes[i,j] = sprite_Keys[j];
				}
				if (i == 4) {
					ui_prizes[i,j] = sprite_Bullets[j];
				}
				if (i == 5) {
					ui_prizes[i,j] = sprite_Locks[j];
				}
			}
		}
        
        
        texture_Prizes = new string[6,5];
        for (int i = 0; i < 6; i++) {
            for (int j = 0; j < 5; j++) {
                if (i == 0) {
                    texture_Prizes[i,j] = str_Ring[j];
                }
                if (i == 1) {
                    texture_Prizes[i,j] = str_Gem[j];
                }
                if (i == 2) {
                    texture_Prizes[i,j] = str_Gold[j];
                }
                if (i == 3) {
                    texture_Prizes[i,j] = str_Key[j];
                }
                if (i == 4) {
                    texture_Prizes[i,j] = str_Bullet[j];
                }
                if (i == 5) {
                    texture_Prizes[i,j] = str_Lock[j];
                }
            }
        }
	}
	
	// Use this for initialization
	void Start () {
		UpdateValue();
	}
	
	public void UpdateValue(){
		for (int i = 0; i < lab_Prizes.GetLength(0); i++) {
			for (int j = 0; j < lab_Prizes.GetLength(1); j++) {
				lab_Prizes[i,j].text = "X "+puzzle_Data[i,j];
			}
		}
		SetExchangeButtonStatus();
	}
	
	/// <summary>
	/// a gains one for each owned piece and loses one for each missing piece, so it reaches 4 only
	/// when all four are owned. Counts 2,1,0,3 give 1+1-1+1 = 2, so that row cannot exchange.
	/// </summary>
	private void SetExchangeButtonStatus(){
		int a = 0;
		for (int i = 0; i < puzzle_Data.GetLength(0); i++) {
			for (int j = 0; j < puzzle_Data.GetLength(1); j++) {
				// A missing piece shows the row's gray sprite; owned piece j shows column j+1.
				if(puzzle_Data[i,j] <= 0){
					a--;
					ui_prizes[i,j].spriteName = texture_Prizes[i,0];
				}else {
					a++;
					ui_prizes[i,j].spriteName = texture_Prizes[i,j+1];
				}
			}
			if (a == 4) {
				canExchange[i] = true;
			} else{
				canExchange[i] = false;
			}
			a = 0;
		}
		
		for (int i = 0,length = canExchange.Length; i < length; i++) {
			// Rows cycle through shake, bulldozer and wall: rows 0 and 3 show shake, 1 and 4
			// bulldozer, 2 and 5 wall.
			int j = i % 3;
			if (!canExchange[i]) {
				changeShake[i].spriteName = str_PropDefault[j];
				changeCoins[i].spriteName = str_Coins[0];
			} else {
				changeShake[i].spriteName = str_PropActive[j];
				changeCoins[i].spriteName = str_Coins[1];
			}
		}
	}
	
	/// <summary>
	/// Writes rows separated by '|' and values separated by ',', with no trailing separator, e.g.
	/// 1,0,2,3|0,0,0,0|... for six rows.
	/// </summary>
	public string savePuzzleData(){
		string ss = string.Empty;
		for (int i = 0; i < puzzle_Data.GetLength(0); i++) {
			for (int j = 0; j < puzzle_Data.GetLength(1); j++) {
				ss+=puzzle_Data[i,j];
				if (j != puzzle_Data.GetLength(1)-1) {
					ss+=",";
				}
			}
			if (i < puzzle_Data.GetLength(0)-1) {
				ss+="|";
			}
		}
		return ss;
	}
	
	/// <summary>
	/// Reverses savePuzzleData. The text must have at most six rows of at most four integers. A
	/// value that is not an integer makes int.Parse throw, and cells missing from the text keep
	/// their old counts.
	/// </summary>
	public void readPrizesData(string prizesData){
		string[] strLine = prizesData.Split('|');
		for (int i = 0,lengthI = strLine.Length; i < lengthI; i++) {
			string[] puzzleX = strLine[i].Split(',');
			for (int j = 0,lengthJ = puzzleX.Length; j < lengthJ; j++) {
				puzzle_Data[i,j] = int.Parse(puzzleX[j]);
			}
		}
	}
	
	/// <summary>
	/// priceName has the form row-column, so 2-3 adds one to the fourth gold piece.
	/// </summary>
	public void CountGainedPriceNumber(string priceName){
		string[] pName = priceName.Split('-');
		int a = int.Parse(pName[0]);
		int b = int.Parse(pName[1]);
		
		puzzle_Data[a,b]++;
	}
}
