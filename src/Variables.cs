using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

/// <summary>
/// The player's progress: the stars won on each level, by level number. XmlSerializer can't write
/// the dictionary, so PreSave copies it into saved_stars and PostLoad builds it again from there.
/// </summary>
public class Variables {

	[XmlIgnore]
	public Dictionary<int, int> stars = new Dictionary<int, int>();
	public List<LevelStars> saved_stars = new List<LevelStars>();

	public void Clear() {
		stars.Clear();
		saved_stars.Clear();
	}

	public void PreSave() {
		saved_stars = stars.Select(pair => new LevelStars { level = pair.Key, stars = pair.Value }).ToList();
	}

	public void PostLoad() {
		stars = saved_stars.ToDictionary(saved => saved.level, saved => saved.stars);
	}
}

public class LevelStars {
	public int level;
	public int stars;
}
