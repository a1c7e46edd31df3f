/*
 * Holds one player's game state for XML round-tripping: flat fields describe the current game, and
 * the arrays ending in Update keep a copy of each per mode in two slots. The constructor fills
 * every field through SetDefaults, and SetDefaultGame later resets a single mode's slot. Grid
 * state is kept as nested lists, each mode slot holding its own list of rows.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


[Serializable]
public class storedetails
{
	public int score ;
	public int levelno ;
	public int extramoves ;
	public int reduce ;
	public int combo ;
	public int color_value ;
	public int moves  ;
	public int prevtramoves ;
	public int precore ;
	public int prevpurchsdmove ;
	public int origPrevScore ;
	public bool gameovecon ;
	public bool nextlevcon ;
	/// <summary>
	/// Each grid is a list of rows; all three start empty after SetDefaults.
	/// </summary>
	public List<List<int>> box_color;
	public List<List<bool>> box_checker;
	public List<List<bool>> box_gameoverchecker;
	public bool IsAleradyRated=false;
	public int PrevColorNo;

	/// <summary>
	/// Each per-mode array has length two, one slot per mode, indexed by mode number 0 or 1.
	/// </summary>
	public int[] scoreUpdate ;
	public int[] levelnoUpdate ;
	public int[] extramovesUpdate ; 
	public int[] reduceUpdate ;
	public int[] comboUpdate ;
	public int[] color_valueUpdate ;
	public int[] movesUpdate  ;
	public int[] prevtramovesUpdate ;
	public int[] precoreUpdate ;
	public int[] prevpurchsdmoveUpdate ;
	public int[] origPrevScoreUpdate ;
	public int[] prevReduce;
	public int[] scoreShown;
	public int[] score_2Dummy ;
	public bool[] gameoveconUpdate ;
	public bool[] nextlevconUpdate ;
	public List<List<bool>>[] box_checkerUpdate ;
	public List<List<bool>>[] box_gameovercheckerUpdate ;
	public List<List<int>>[] box_colorUpdate;
	public bool [] IsAleradyRatedUpdate;
	/// <summary>
	/// XmlSerializer needs this public parameterless constructor; because it allocates every array,
	/// indexing slot 0 or 1 on a fresh object never meets null.
	/// </summary>
	public storedetails()
	{
		
	SetDefaults();
		
	}
	
	public void SetDefaults()
	{
		score=0;
		// The level starts at 1 while every counter starts at 0.
		levelno=1; 
		extramoves=0;
		moves =0;
		reduce =0;
		combo =0;
		prevpurchsdmove =0;
		precore =0;
		prevtramoves=0;
		color_value =0;
		origPrevScore =0;
		nextlevcon=false;
		gameovecon=false;
		PrevColorNo=0;
		prevReduce=new int[2];
		box_color=new List<List<int>>();
		box_checker=new List<List<bool>>();
		box_gameoverchecker=new List<List<bool>>();
		IsAleradyRated=false;
		
		score_2Dummy=new int[2]{0,0};
		scoreUpdate=new int[2];
		scoreShown=new int[2];
		levelnoUpdate=new int[2];
		extramovesUpdate=new int[2];
		movesUpdate=new int[2];
		reduceUpdate=new int[2];
		comboUpdate=new int[2];
		prevpurchsdmoveUpdate=new int[2];
		precoreUpdate=new int[2];
		prevtramovesUpdate=new int[2];
		color_valueUpdate=new int[2];
		origPrevScoreUpdate=new int[2];
		nextlevconUpdate=new bool[2];
		gameoveconUpdate=new bool[2];
		box_checkerUpdate = new List<List<bool>>[2];
		// Each slot gets its own empty list so the two modes never share a grid.
		for(int i=0; i<2;i++)
		{
			box_checkerUpdate[i]=new List<List<bool>>();
		}
		
		box_colorUpdate = new List<List<int>>[2];
		for(int i=0; i<2;i++)
		{
			box_colorUpdate[i]=new List<List<int>>();
		}
		
		box_gameovercheckerUpdate = new List<List<bool>>[2];
		for(int i=0; i<2;i++)
		{
			box_gameovercheckerUpdate[i]=new List<List<bool>>();
		}
		
		IsAleradyRatedUpdate=new bool[2];
		
		
		
	}





/// <summary>
/// mode must be 0 or 1; any other value throws IndexOutOfRangeException on the first assignment.
/// Resets that slot to the defaults SetDefaults uses, leaving the other slot and the flat fields
/// untouched; prevReduce, scoreShown and score_2Dummy are not reset here.
/// </summary>
public void SetDefaultGame(int mode)
{
		scoreUpdate[mode] = 0;       
		levelnoUpdate[mode] = 1;   
		extramovesUpdate[mode] = 0;  
		movesUpdate[mode] = 0; 
		reduceUpdate[mode] = 0;    
		comboUpdate[mode] = 0;       
		prevpurchsdmoveUpdate[mode] = 0;  
		precoreUpdate[mode] = 0;      
		prevtramovesUpdate[mode] = 0;  
		color_valueUpdate[mode] = 0;    
		origPrevScoreUpdate[mode] = 0;    
		nextlevconUpdate[mode] = false;  
		gameoveconUpdate[mode] = false;
		box_checkerUpdate[mode]=new List<List<bool>>();
		box_checkerUpdate[mode]=new List<List<bool>>();
		
		box_colorUpdate[mode]=new List<List<int>>();
		
		box_colorUpdate[mode]=new List<List<int>>();
		

		box_gameovercheckerUpdate[mode]=new List<List<bool>>();
		
		box_gameovercheckerUpdate[mode]=new List<List<bool>>();
		
		IsAleradyRatedUpdate[mode]=false;
}
}
