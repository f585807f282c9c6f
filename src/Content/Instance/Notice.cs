/*
 * Wraps one notice page entry with its title, text, link and kind. Server notice type 1 becomes
 * Event and every other value becomes Notice.
 */
using RALNEZO.Content.Flyweight;
using System;
using UnityEngine;

namespace RALNEZO.Content.Instance
{
    public class Notice : IInstance
    {
        private Stock mStock;

        public Notice(ref Stock _stock)
        {
            // Stock holds only strings and the enum, so this stores a copy of the caller's value.
            stock = _stock;
        }

        public Notice(NoticePageRes.Noticearray info)
        {
            mStock.title = info.title;
            mStock.text = info.text;
            mStock.type = (Type)((1 == info.noticetype) ? Type.Event : Type.Notice);
            mStock.url = string.Empty;
            mStock.url = info.url;

            Dirty();
        }

        public Stock stock
        {
            get { return mStock; }
            set
            {
                mStock = value;
                Dirty();
            }
        }

        public enum Type
        { 
            Notice, 
            Event 
        };

        public struct Stock
        {
            public Type type;
            public string title;
            public string text;
            public string url; // 이벤트  with 링크
        };
    }
}
