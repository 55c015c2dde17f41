// Stand-in for the game's server: the daily check-in (R2CfgCheckInDay by the count of days checked in) and the
// monthly one (R2CfgCheckInMonth, month * 100 + the month's count); each once a UTC day, paying its row's reward.
using System;
using System.Collections.Generic;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class CheckIn
    {
        private const int DayDone = 3301, MonthDone = 3201;

        public static void Register(Server server)
        {
            server.On(ProtoID.C2W_CHECKIN_GET, (s, bytes) => s.Send(new W2C_CHECKIN_GET { checkInInfo = Info(s.role) }));
            server.On(ProtoID.C2W_CHECKIN_DO, (s, bytes) =>
            {
                Role r = s.role;
                bool month = Codec.Read<C2W_CHECKIN_DO>(bytes).opType == 2;
                Info(r);
                if (month ? r.hadCheckInMonth != 0 : r.hadCheckInDay != 0)
                {
                    s.Error(month ? MonthDone : DayDone);
                    return;
                }
                List<string> reward;
                if (month)
                {
                    r.hadCheckInMonth = 1;
                    r.monthCheckIn++;
                    R2CfgCheckInMonth row = R2ConfigBase<int, R2CfgCheckInMonth>.dataMap.Get(r.checkInDate.Month * 100 + r.monthCheckIn);
                    reward = row == null ? null : row.reward;
                }
                else
                {
                    r.hadCheckInDay = 1;
                    r.dayCheckIn++;
                    R2CfgCheckInDay row = R2ConfigBase<int, R2CfgCheckInDay>.dataMap.Get(r.dayCheckIn);
                    reward = row == null ? null : row.reward;
                }
                if (reward != null && reward.Count > 0)
                    Pay(s, server.world, reward[0]);
                s.Send(new W2C_CHECKIN_DO { checkInInfo = Info(r) });
            });
        }

        /// <summary>The role's check-in state today: a new day opens both check-ins again, a new month restarts its count,
        /// and a finished round of daily rewards starts over.</summary>
        public static INFO_CHECK_IN Info(Role r)
        {
            DateTime today = DateTime.UtcNow.Date;
            if (r.checkInDate != today)
            {
                if (r.checkInDate.Month != today.Month || r.checkInDate.Year != today.Year)
                    r.monthCheckIn = 0;
                if (r.dayCheckIn >= R2ConfigBase<int, R2CfgCheckInDay>.dataMap.Count)
                    r.dayCheckIn = 0;
                r.hadCheckInDay = r.hadCheckInMonth = 0;
                r.checkInDate = today;
            }
            return new INFO_CHECK_IN
            {
                dayCheckIn = r.dayCheckIn, month = (byte)today.Month, maxDaysMon = (byte)DateTime.DaysInMonth(today.Year, today.Month),
                monthCheckIn = r.monthCheckIn, hadCheckInDay = r.hadCheckInDay, hadCheckInMonth = r.hadCheckInMonth
            };
        }

        /// <summary>Pays an "itemId,count" reward: gold (count times the role's level, as the client shows it), diamonds or an item.</summary>
        private static void Pay(Session s, World world, string reward)
        {
            Role r = s.role;
            string[] parts = reward.Split(',');
            int itemId = int.Parse(parts[0]), count = int.Parse(parts[1]);
            // Gold is paid times the role's level.
            Awards.Give(world, s, itemId, itemId == Awards.Gold ? count * r.lv : count);
        }
    }
}
