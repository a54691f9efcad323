namespace weldarel.util {
	/// <summary>
	/// The roster's unit ids (UserModel.loadData) under the names the menus read them by.
	/// </summary>
	public class HeroUnit {
		public const int KNIGHT = 2;
		public const int WIZARD = 3;
		public const int SPELL_FIRE_BOLD = 6;
		public const int CATAPULT = 9;
		public const int DRAGON = 10;
		public const int HORSE = 11;
		public const int SPELL_HEALER = 12;
		public const int BOMB = 13;
		public const int KAMIKADZE = 14;
		public const int SPELL_ICE_BOLD = 20;
		public const int SPELL_RAGE = 21;
		public const int SPELL_SPEEDUP = 22;
		public const int DIRIGIBLE = 24;
		public const int SPELL_BUFF = 30;
		public const int UNDEAD = 32;
		public const int MINI_HEALER = 33;
		public const int SPELL_POISON = 34;
		public const int ROBOT = 37;
		public const int SPECTER = 39;
	}
}
