/*
 * Settable holder for a wave setup: starting coin, hero map data as a list of lists, and banned
 * hero ids; both lists stay null until assigned.
 */
using ixranex.common.units;
using System;
namespace ixranex.common.data
{
    public class WaveData
	{
		private int beginCoin;
		private System.Collections.Generic.List<System.Collections.Generic.List<HeroMapData>> lstHeroData;

		private System.Collections.Generic.List<System.Nullable<int>> listBanHero;

		public WaveData()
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
		/// <summary>
		/// Each inner list is a separate HeroMapData group; the outer list is returned as stored.
		/// </summary>
		public virtual System.Collections.Generic.List<System.Collections.Generic.List<HeroMapData>> LstHeroData
		{
			get
			{
				return lstHeroData;
			}
			set
			{
				this.lstHeroData = value;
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
