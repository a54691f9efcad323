/*
 * Settable holder for a map's starting coin, tower level, hero map data and banned hero ids; both
 * lists stay null until assigned, and the ban list may hold nulls.
 */
using ixranex.common.units;
using System;
namespace ixranex.common.data
{
    public class MapData
	{
		private int beginCoin;
		private int towerLevel;
		private System.Collections.Generic.List<HeroMapData> listHeroData;
		private System.Collections.Generic.List<System.Nullable<int>> listBanHero;

		public MapData()
		{
		}

		public virtual int BeginCoin
		{
			get
			{
				return beginCoin;
			}
			set
			{
				this.beginCoin = value;
			}
		}


		public virtual int TowerLevel
		{
			get
			{
				return towerLevel;
			}
			set
			{
				this.towerLevel = value;
			}
		}


		/// <summary>
		/// Stores and returns the list itself, so changes a caller makes show through here.
		/// </summary>
		public virtual System.Collections.Generic.List<HeroMapData> ListHeroData
		{
			get
			{
				return listHeroData;
			}
			set
			{
				this.listHeroData = value;
			}
		}


		public virtual System.Collections.Generic.List<System.Nullable<int>> ListBanHero
		{
			get
			{
				return listBanHero;
			}
			set
			{
				this.listBanHero = value;
			}
		}
	}
}
