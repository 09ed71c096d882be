/*
 * Looks up roster items matching a search string on the server. SendFindRequest wraps the string
 * in a FindRequest and takes the server's reply directly. It decodes the reply as a FindResponse
 * and copies its Items into a new list.
 */
using System.Collections;
using System.Collections.Generic;
using Brunet;
using LordaNix.Communication;
using LordaNix.Cry.Handlers;
using LordaNix.Cry.Senders.Converters;
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
    class FindEvent : GeneralEvent<FindRequest>
    {
        public FindEvent(ClientNode client, string name) : base(client, name)
        {
        }

        public IList<RosterItemTO> SendFindRequest(string findString)
        {
            FindRequest findReq = new FindRequest(findString);
            List<RosterItemTO> result = new List<RosterItemTO>();
            // The reply is decoded with FindResponse's dictionary converter rather than this
            // event's own ConvertFrom, because the request and response types differ.
            var response = SendRPCToServerSync<FindResponse>(findReq, GeneralEvent<FindResponse>.CrySerializabelFrom);
            result.AddRange(response.Items);
            return result;
        }
    }
}
