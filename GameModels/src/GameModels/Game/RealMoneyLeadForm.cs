/*
 * Reads a lead form's description from a JSON node: its action and type as enums cast from
 * integers, its texts, and the URLs of its frame, login page and images. Only IFrameUrl turns the
 * text "null" into a real null; the other string properties keep whatever text the node gives.
 */
using System;
using UnityEngine;

namespace GameModels.Game
{
    public class RealMoneyLeadForm
    {
        public RealMoneyLeadForm(JSONNode RealMoneyLeadFormJSON)
        {
            // These casts have no range check, so an integer with no named member still becomes an
            // enum value.
            this.Action = (LeadFormAction)RealMoneyLeadFormJSON["Action"].AsInt;
            this.FormType = (LeadFormType)RealMoneyLeadFormJSON["Type"].AsInt;
            this.Body = RealMoneyLeadFormJSON["Body"];
            this.ButtonId = RealMoneyLeadFormJSON["ButtonId"];
            this.SubTitle = RealMoneyLeadFormJSON["SubTitle"];
            this.Title = RealMoneyLeadFormJSON["Title"];
            this.Id = RealMoneyLeadFormJSON["Id"];
            // This lets callers test IFrameUrl against null instead of comparing it with the text
            // "null".
            this.IFrameUrl  = RealMoneyLeadFormJSON["IFrameUrl"].Value == "null" ? null :RealMoneyLeadFormJSON["IFrameUrl"];
            this.BrokerLoginUrl = RealMoneyLeadFormJSON["BrokerLoginUrl"];
            this.LogoUrl = RealMoneyLeadFormJSON["LogoUrl"];
            this.SmallLogoUrl = RealMoneyLeadFormJSON["SmallLogoUrl"];
            this.BottomLeftBannerUrl= RealMoneyLeadFormJSON["BottomLeftBannerUrl"];
            this.BtnText = RealMoneyLeadFormJSON["BtnText"].Value;
        }

        public string ButtonId { get; set; }

        public LeadFormType FormType { get; set; }

        public LeadFormAction Action { get; set; }

        public string Body { get; set; }

        public string SubTitle { get; set; }

        public string Title { get; set; }

        public string Id { get; set; }

        public string IFrameUrl { get; set; }

        public string BrokerLoginUrl { get; set; }

        public string LogoUrl { get; set; }

        public string SmallLogoUrl { get; set; }

        public string BottomLeftBannerUrl { get; set; }

        /// <summary>
        /// The setter is internal, so code outside the assembly can read this value but not change
        /// it.
        /// </summary>
        public string BtnText { get; internal set; }
    }
}
