/*
 * Builds three cached lists on first read, each sorted by display name: specific cultures, neutral
 * cultures without the invariant one, and country names from the specific cultures' regions. Each
 * read returns a fresh array copy, so callers cannot change the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace System.Custom {
	public static class Cultures {
		public static String[] Countries {
			get {
				if (FCountries == null) {
					FCountries = new List<string>();
					// Several specific cultures can share one region, so Distinct keeps one
					// RegionInfo per region before the names are sorted and stored.
					List<RegionInfo> rl = Specific.Select((ci) => new RegionInfo(ci.LCID)).Distinct().ToList();
					rl.Sort((r1, r2) => r1.DisplayName.TrimIgnoreNull().CompareTo(r2.DisplayName.TrimIgnoreNull()));
					FCountries.AddRange(rl.Select((r) => r.DisplayName.TrimIgnoreNull()));
				}
				return FCountries.ToArray();
			}
		}
		private static List<String> FCountries;

		public static CultureInfo[] Neutral {
			get {
				if (FNeutralCultures == null) {
					// The invariant culture is dropped by its LCID so it does not appear among the
					// neutral cultures.
					FNeutralCultures = CultureInfo.GetCultures(CultureTypes.NeutralCultures).Where((c) => (c.LCID != CultureInfo.InvariantCulture.LCID)).ToList();
					FNeutralCultures.Sort((c1, c2) => c1.DisplayName.CompareTo(c2.DisplayName));
				}
				return FNeutralCultures.ToArray();
			}
		}
		private static List<CultureInfo> FNeutralCultures;

		public static CultureInfo[] Specific {
			get {
				if (FSpecificCultures == null) {
					FSpecificCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures).ToList();
					FSpecificCultures.Sort((c1, c2) => c1.DisplayName.CompareTo(c2.DisplayName));
				}
				return FSpecificCultures.ToArray();
			}
		}
		private static List<CultureInfo> FSpecificCultures;
	}
}
