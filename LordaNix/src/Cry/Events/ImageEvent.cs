/*
 * Uploads, removes and fetches user images through the server. UpdateImage sends an UPDATE with
 * the bytes, or a REMOVE when there are none, and reports the outcome later through the local
 * user's OnImageChange. GetUserImage waits for a GET reply about any user and returns its photo id
 * and content. Both methods send the request dictionary as the only parameter, without GetParams,
 * so the user id travels inside the request.
 */
using System;
using System.Collections;
using System.Linq;
using Brunet;
using LordaNix.Cry.Senders.Converters;
using LordaNix.Dto;

namespace LordaNix.Cry.Events
{
    class ImageEvent : GeneralEvent<GetResourceRequest>
    {
        public ImageEvent(ClientNode client, string name)
            : base(client, name)
        {
        }

        public string UpdateImage(byte[] data)
        {
            string returnId = string.Empty;
            GetResourceRequest req = new GetResourceRequest() { UserId = Client._localUser.UserId };
            CrySenderConverter converter;
            // Null and empty data are treated alike, as a removal request.
            if (data == null || data.Length == 0)
            {
                req.Type = GetResourceRequest.Types.REMOVE;
                converter = new CrySenderConverter(Client.GetSender);
            }
            else
            {
                req.Type = GetResourceRequest.Types.UPDATE;
                req.ImageContent = data;
                converter = new CrySenderConverter(Client.GetSender);
            }

            SendCallback sc = (success, result, exception) =>
            {
                // On failure the image id passed on is empty and the exception carries the cause.
                // On success the result must be a dictionary, or the cast throws inside this
                // callback.
                string imageId = success
                    ? new GetResourceResponse((IDictionary)result).PhotoId
                    : string.Empty;
                Client._localUser.OnImageChange(success, imageId, exception);
            };
            Client.SendRpcToServer(converter, MethodName, sc, new object[] { req.ToDictionary() });
            return returnId;
        }

        public Tuple<string, byte[]> GetUserImage(long userId, string currentImageId)
        {
            GetResourceRequest req = new GetResourceRequest() { Type = GetResourceRequest.Types.GET, UserId = userId, CurrentPhotoId=currentImageId };
            CrySenderConverter converter = new CrySenderConverter(Client.GetSender);

            object response = Client.SendRpcToServerSync(converter, MethodName, new object[] { req.ToDictionary() });
            // The reply is cast to IDictionary, so a reply of any other type throws
            // InvalidCastException here.
            GetResourceResponse thumbnailResponse = new GetResourceResponse((IDictionary)response);
            return new Tuple<string, byte[]>(thumbnailResponse.PhotoId, thumbnailResponse.ImageContent);
        }
    }
}
