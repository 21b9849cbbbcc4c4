/*
 * Sends one approver of an approval cycle and their response as a WCF data contract; members carry
 * no Name or Order, so each is written under its property name, in alphabetical order.
 */
using System;
using System.Runtime.Serialization;

namespace QPulseWebServices.Contracts.Data
{
    /// <summary>An approver on an approval cycle and the response they gave.</summary>
    [DataContract]
    public class Approver
    {
        [DataMember]
        public int ApproverPersonID { get; set; }

        [DataMember]
        public string ApproverPersonName { get; set; }

        [DataMember]
        public int ResponseID { get; set; }

        [DataMember]
        public string Response { get; set; }

        [DataMember]
        public DateTime ResponseDate { get; set; }

        [DataMember]
        public DateTime ResponseDateTime { get; set; }

        [DataMember]
        public int RespondedByPersonID { get; set; }

        [DataMember]
        public string RespondedByPersonName { get; set; }
    }
}
