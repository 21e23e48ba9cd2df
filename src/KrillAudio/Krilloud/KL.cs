/*
 * Collects fixed string names in nested classes so that callers can use constants rather than
 * repeating literals; KL itself holds no state or methods.
 */
namespace KrillAudio.Krilloud
{
	public class KL
	{

		public class Tags
		{
			/// <summary>
			/// Each value here is spelled exactly as its field name.
			/// </summary>
			public const string ambientes = "ambientes";
			public const string antorcha = "antorcha";
			public const string arrastra = "arrastra";
			public const string barca = "barca";
			public const string brochazo = "brochazo";
			public const string loros = "loros";
			public const string mar = "mar";
			public const string musica = "musica";
			public const string pasos = "pasos";
			public const string puerta = "puerta";
			public const string recompensas = "recompensas";
			public const string rio = "rio";
		}

		public class Variables
		{
			public const string selector = "selector";
		}
	}
}
