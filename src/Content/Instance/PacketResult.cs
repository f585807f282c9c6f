/*
 * Formats a server result code as display text in the form "name [number]". The name comes from
 * the result definition in the device language or, when only an ID is given, from the ID with
 * underscores turned into spaces. ToString returns that text.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace RALNEZO.Content.Instance
{
    //************************************************************ PacketResult

    public class PacketResult : IInstance
    {
        private string locale;

        public PacketResult(Flyweight.PacketResult packetResultFly, int num)
        {
            locale = string.Format("{0} [{1}]", GetEngOrLocal(packetResultFly), num);
        }

        public PacketResult(string ID, int num)
        {
            // For example, ID NOT_ENOUGH_CASH with number 3 gives "NOT ENOUGH CASH [3]".
            locale = string.Format("{0} [{1}]", ID.Replace("_", " "), num);
        }

        private string GetEngOrLocal(Flyweight.PacketResult packetResultFly)
        {
            string result = GetMobileLanguage(packetResultFly);

            // When the chosen language's text is empty, the definition's ID is shown instead.
            if (string.IsNullOrEmpty(result))
            {
                Dev.Log.Warning("PacketResult.Local and PacketResult.Eng is Empty");
                result = packetResultFly.ID;
            }
            
            return result;
        }

        private string GetMobileLanguage(Flyweight.PacketResult localize)
        {
            string result = string.Empty;

            switch (BinaryProperty.language)
            {
                case "kor":
                    result = localize.Kor;
                    break;

                case "eng":
                    result = localize.Eng;
                    break;

                case "chi":
                    result = localize.Chi;
                    break;

                // Any language other than kor, eng or chi falls back to English.
                default:
                    result = localize.Eng;
                    break;
            }
            return result;
        }

        public override string ToString()
        {
            return locale;
        }

        private static Dictionary<string, int> agg;
    }
}
