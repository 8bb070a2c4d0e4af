/*
 * The match score: FirstPlayer is Pepa's family, SecondPlayer the Dolphins. The properties and the
 * fields are one storage; only the properties report a change. A side with five points wins.
 */
using System;

namespace Assets._Scripts.Game.Code
{
    public class Score
    {
        public enum Parameters
        {
            Parameters0,
            Parameters1
        }

        public event Action<Score> OnScoreChange;

        public int _firstPlayer;
        public int _secondPlayer;

        public int FirstPlayer
        {
            get { return _firstPlayer; }
            set
            {
                _firstPlayer = value;
                if (OnScoreChange != null)
                    OnScoreChange(this);
            }
        }

        public int SecondPlayer
        {
            get { return _secondPlayer; }
            set
            {
                _secondPlayer = value;
                if (OnScoreChange != null)
                    OnScoreChange(this);
            }
        }

        public bool IsWin()
        {
            return _firstPlayer >= 5 || _secondPlayer >= 5;
        }

        /// <summary>
        /// Parameters0 (single player) gives "3 : 2"; Parameters1 (two players) names the players.
        /// </summary>
        public string ToString(Parameters parameters)
        {
            if (parameters == Parameters.Parameters1)
                return "P1 " + _firstPlayer + " : " + _secondPlayer + " P2";
            return _firstPlayer + " : " + _secondPlayer;
        }
    }
}
