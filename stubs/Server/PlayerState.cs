// Stand-in for the game's HTTP server, which cannot be had here.
// One player's state, with fields named exactly like the JSON keys the client reads.

namespace Server
{
    public class PlayerState
    {
        // user
        public long user_id;
        public string platform_uid = "";
        public string user_name = "";
        public string pass_key = "";
        public long gold;
        public long reward_power;
        public string id_name = "";
        public string id_number = "";
        public int daily_mark;
        public string daily_time_key = "";
        public long wheel_next_time;

        // slot
        public long user_spins;
        public string slot_status = "";
        public long last_reward_gold;
        public string last_result = "";
        public int enemy_stole_count;
        public string enemy_stole_seats = "";
        public long convert_time;

        // buildings
        public int city_id = 1;
        public int building_seat_level_a;
        public int building_seat_level_b;
        public int building_seat_level_c;
        public int building_seat_level_d;
        public int building_seat_level_e;

        public int GetLevel(string type)
        {
            switch (type)
            {
                case "a": return building_seat_level_a;
                case "b": return building_seat_level_b;
                case "c": return building_seat_level_c;
                case "d": return building_seat_level_d;
                case "e": return building_seat_level_e;
                default: return -1;
            }
        }

        public void SetLevel(string type, int level)
        {
            switch (type)
            {
                case "a": building_seat_level_a = level; break;
                case "b": building_seat_level_b = level; break;
                case "c": building_seat_level_c = level; break;
                case "d": building_seat_level_d = level; break;
                case "e": building_seat_level_e = level; break;
            }
        }
    }
}
