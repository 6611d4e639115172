/*
 * Describes level configuration read from JSON with Json.NET: a root list under "game_level", each
 * entry holding panel names, an icon count range, a background id, color indices and rotation
 * animation settings. Required.Default lets any property be absent and NullValueHandling.Ignore
 * skips explicit nulls, so missing lists stay null and missing numbers stay 0.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

using U = Newtonsoft.Json;

public class GameData
{
    [JsonProperty(
        PropertyName = "game_level",
        Required = U.Required.Default,
        NullValueHandling = U.NullValueHandling.Ignore)]
    public List<GameLevel> game_level_list { get; set; }


    public class GameLevel
    {
        [JsonProperty(
        PropertyName = "panels",
        Required = U.Required.Default,
        NullValueHandling = U.NullValueHandling.Ignore)]
        public List<string> panels { get; set; }


        /// <summary>
        /// from_icon_count and to_icon_count are plain ints; an absent key leaves 0, so a consumer
        /// cannot tell a missing bound from an explicit 0.
        /// </summary>
        [JsonProperty(
        PropertyName = "from_icon_count",
        Required = U.Required.Default,
        NullValueHandling = U.NullValueHandling.Ignore)]
        public int from_icon_count { get; set; }

        [JsonProperty(
        PropertyName = "to_icon_count",
        Required = U.Required.Default,
        NullValueHandling = U.NullValueHandling.Ignore)]
        public int to_icon_count { get; set; }

        [JsonProperty(
        PropertyName = "background_id",
        Required = U.Required.Default,
        NullValueHandling = U.NullValueHandling.Ignore)]
        public string background_id { get; set; }

        [JsonProperty(
        PropertyName = "color_list",
        Required = U.Required.Default,
        NullValueHandling = U.NullValueHandling.Ignore)]
        public List <int> color_list { get; set; }

        [JsonProperty(
        PropertyName = "repeat_anim_count",
        Required = U.Required.Default,
        NullValueHandling = U.NullValueHandling.Ignore)]
        public int repeat_anim_count { get; set; }

        [JsonProperty(
        PropertyName = "anim_speed",
        Required = U.Required.Default,
        NullValueHandling = U.NullValueHandling.Ignore)]
        public float anim_speed { get; set; }

        [JsonProperty(
        PropertyName = "anim_direction",
        Required = U.Required.Default,
        NullValueHandling = U.NullValueHandling.Ignore)]
        public int anim_direction { get; set; }

    }

}
