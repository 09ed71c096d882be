/*
 * Drives a participant-picking screen. ParticipantsLoader supplies contacts that are not in the
 * chat, and when ChatIdExtra names an existing chat a ChatLoader loads that chat as well. Every
 * selection change, and every tap on the selected-count button, calls Done. Done runs on the Db
 * handler and then opens a one-to-one chat, creates a group, turns a single chat into a new group,
 * or adds people to an existing group, finishing the activity through SafeCallOnUi. Contact change
 * and status events concerning a loaded contact rerun the participants loader after a 100 ms
 * delay.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Evmetia.Ims.Actions.Navigation;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Utilities;
using LordaNix.Dto.Sync;
using Mono.EvmeTia.Core.BL.Models;
using Mono.EvmeTia.Core.BL.Events;
using System.Linq;

namespace Com.Evmetia.Ims.Screens.Compose
{
    /// <summary>
    /// Implements a Create Chat dialog
    /// </summary>
    public class SelectParticipantsFragment : BaseFragment, View.IOnClickListener, LoaderManager.ILoaderCallbacks
    {
        static readonly string Tag = "SelectParticipantsFragment";

        /// <summary>
        /// Read from Arguments with a default of -1, which means no existing chat. Create supplies
        /// an empty bundle, so callers add this key only when extending a chat.
        /// </summary>
        public const string ChatIdExtra = "ChatIdExtra";

        private RecyclerView _recyclerView;

        private ParticipantsAdapter _adapter;

        private View _emptyView;

        private IMenuItem _doneItem;

        private Button _selectedParticipantsItem;

        private Handler _dbHandler;

        private Action _restartLoaderAction;
        private ParticipantsLoader _participantsLoader;
        private ChatLoader _chatLoader;

        private bool _isFirstLoaded = true;

        public static SelectParticipantsFragment Create()
        {
            return new SelectParticipantsFragment
            {
                Arguments = new Bundle(),
            };
        }

        public override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            if (!EvmeTiaApplication.App.IsTablet)
            {
                HasOptionsMenu = true;
            }

            _restartLoaderAction = new Action(() =>
            {
                // The restart arrives after a delay, so it is skipped if the fragment was detached
                // during the wait.
                if (IsAdded)
                {
                    LoaderManager.RestartLoader(ParticipantsLoader.ID, null, this);
                }
            });

            // Done posts all of its chat work to this handler.
            _dbHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.Db);
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            if (_adapter != null)
            {
                // The adapter saves its selection into this bundle, and OnCreateView passes the
                // bundle back to CreateForSelection.
                _adapter.OnSaveInstanceState(outState);
            }

            base.OnSaveInstanceState(outState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_manage_contacts, container, false);

            _recyclerView = (RecyclerView)view.FindViewById(Resource.Id.recycler);
            _recyclerView.SetLayoutManager(new LinearLayoutManager(Activity));

            _emptyView = view.FindViewById(Android.Resource.Id.Empty);

            _adapter = ParticipantsAdapter.CreateForSelection(Activity, OnContactSelectionChanged, savedInstanceState);

            view.FindViewById(Resource.Id.setttings_create_group).SetOnClickListener(this);

            if (EvmeTiaApplication.App.IsTablet)
            {
                _selectedParticipantsItem = (Button)view.FindViewById(Resource.Id.selected_participants);
                _selectedParticipantsItem.Click += (o, e) => {
                    Done();
                };
                // On tablets the counter button lives in the layout and starts from the restored
                // selection count.
                OnParticipantSelected(_adapter.SelectedCount);
            }

            return view;
        }

        public override void OnActivityCreated(Bundle bundle)
        {
            base.OnActivityCreated(bundle);

            if (!EvmeTiaApplication.App.IsTablet)
            {
                ActionBarActivity activity = Activity as ActionBarActivity;

                activity.SupportActionBar.SetDisplayShowTitleEnabled(true);
                activity.SupportActionBar.SetHomeButtonEnabled(true);
            }

            EventBusSubscriber.Subscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
            EventBusSubscriber.Subscribe<ContactStatusEvent, ContactStatusEventArgs>(OnContactStatusChange);

            // ChatLoader is started only for an existing chat, so _chatLoader stays null
            // otherwise.
            if (Arguments.GetInt(ChatIdExtra, -1) != -1)
            {
                LoaderManager.InitLoader(6235, null, this);
            }

            LoaderManager.InitLoader(ParticipantsLoader.ID, null, this);
        }

        public override void OnDestroyView()
        {
            EventBusSubscriber.UnSubscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
            EventBusSubscriber.UnSubscribe<ContactStatusEvent, ContactStatusEventArgs>(OnContactStatusChange);
            // Drops any pending restart so it cannot fire after the view is gone.
            _uiHandler.RemoveCallbacks(_restartLoaderAction);

            base.OnDestroyView();
        }

        public Android.Support.V4.Content.Loader OnCreateLoader(int id, Bundle args)
        {
            if(ParticipantsLoader.ID == id){
                return new ParticipantsLoader(Activity, Arguments.GetInt(ChatIdExtra, -1));
            }

            // Any id other than ParticipantsLoader.ID, such as the 6235 used in OnActivityCreated,
            // gets a ChatLoader.
            return new ChatLoader(Activity, Arguments.GetInt(ChatIdExtra, -1));
        }

        public void OnLoadFinished(Android.Support.V4.Content.Loader loader, Java.Lang.Object data)
        {
            // Results are told apart by loader type rather than by id.
            if (loader is ParticipantsLoader)
            {
                if (_isFirstLoaded)
                {
                    _isFirstLoaded = false;
                    _recyclerView.SetAdapter(_adapter);
                    // Rebuilds the options menu, so OnCreateOptionsMenu runs again and refreshes
                    // the counter from the adapter.
                    Activity.SupportInvalidateOptionsMenu();
                }
                _participantsLoader = (ParticipantsLoader)loader;
                _adapter.SetListData(_participantsLoader);
                // The empty view is shown exactly when the loader returned no contacts.
                _emptyView.Visibility = _participantsLoader.Count > 0 ? ViewStates.Gone : ViewStates.Visible;
            }
            else if (loader is ChatLoader)
            {
                _chatLoader = (ChatLoader)loader;
            }

        }

        public void OnLoaderReset(Android.Support.V4.Content.Loader loader)
        {
            // Do Nothing
        }

        /// <summary>
        /// Every selection change goes straight to Done; the selected flag and the contact are not
        /// consulted.
        /// </summary>
        private void OnContactSelectionChanged(bool selected, Contact contact)
        {
            Done();
        }

        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.setttings_create_group)
            {
                // This button leaves the list for the remote contact search.
                ComposeActivity.FindContactRemote(Activity);
            }
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            LinearLayout counter = (LinearLayout)LayoutInflater.From(Activity).Inflate(Resource.Layout.action_bar_done_counter, null, false);
            // A padding of 5 dp is converted to pixels for the current screen density.
            int padding = ImageUtils.GetPixelsFromDips(5);
            counter.SetPadding(padding, padding, padding, padding);
            _selectedParticipantsItem = (Button)counter.FindViewById(Resource.Id.selected_participants);
            _selectedParticipantsItem.Click += (o, e) => {
                Done();
            };

            _doneItem = menu.Add(Resource.String.done);
            _doneItem.SetActionView(counter).SetShowAsAction(ShowAsAction.Always);
            // The counter starts hidden. OnParticipantSelected shows it only for a nonzero count.
            _selectedParticipantsItem.Visibility = ViewStates.Gone;
            if (_adapter != null)
            {
                OnParticipantSelected(_adapter.SelectedCount);
            }
        }

        private void OnParticipantSelected(int selectedCount)
        {
            if (selectedCount != 0)
            {
                _selectedParticipantsItem.Visibility = ViewStates.Visible;
                // For example, 3 selected contacts format the number 3 into the
                // selected_members_count string.
                _selectedParticipantsItem.Text = string.Format(GetString(Resource.String.selected_members_count), selectedCount);
            }
            else
            {
                _selectedParticipantsItem.Visibility = ViewStates.Gone;
            }
        }

        private void Done()
        {
            // Runs off the UI thread; anything touching the activity goes back through
            // SafeCallOnUi.
            _dbHandler.Post(() =>
            {
                // The selection is read when the Db handler runs the action, not when Done was
                // called.
                IEnumerable<int> selectedParticipants = _adapter.GetSelectedParticipants();

                if (Arguments.GetInt(ChatIdExtra, -1) == -1)
                {
                    // One selected contact opens a one-to-one chat by contact id. Any other count,
                    // zero included, goes to CreateGroupChatAndOpen.
                    if (selectedParticipants.Count() == 1)
                    {
                        SafeCallOnUi(() =>
                        {
                            StartActivity(IntentFactory.Instance.CreateChatIntentByContactId(Activity, selectedParticipants.ElementAt(0), false));
                            Activity.Finish();
                        });
                    }
                    else
                    {
                        CreateGroupChatAndOpen(selectedParticipants.ToList());
                    }
                }
                else
                {
                    if (_chatLoader == null)
                    {
                        // If the chat has not finished loading yet, the tap has no effect.
                        return;
                    }
                    if (_chatLoader.GetEntity(0).Type == ChatType.SingleChat)
                    {
                        // The selected ids come first and the chat's active participants are
                        // appended. For example, a chat with contact 7 and a selection of 12 and
                        // 15 gives a group of 12, 15 and 7.
                        List<int> participants = selectedParticipants.ToList();

                        participants.AddRange(_chatLoader.GetEntity(0).GetActiveParticipantsId());

                        CreateGroupChatAndOpen(participants);
                    }
                    else
                    {
                        // For a group chat the people are added in place, and the activity then
                        // only finishes, without navigating.
                        EvmeTiaApplication.App.Core.Chat.AddParticipantsToChat(_chatLoader.GetEntity(0).ID, selectedParticipants.ToList());

                        SafeCallOnUi(() => {
                            Activity.Finish();
                        });
                    }
                }
            });
        }

        private void CreateGroupChatAndOpen(IList<int> participants)
        {
            // The chat is created on the caller's thread, which in Done is the Db handler. Only
            // the navigation is sent to the UI.
            Mono.EvmeTia.Core.BL.Models.Chat chat = EvmeTiaApplication.App.Core.Chat.CreateGroupChat(participants);
            SafeCallOnUi(() => {
                StartActivity(IntentFactory.Instance.CreateChatIntentByChatId(Activity, chat.ID, false));
                Activity.Finish();
            });
        }

        public void OnContactChange(ContactChangeEventArgs args)
        {
            RestartLoader(args.Obj);
        }

        public void OnContactStatusChange(ContactStatusEventArgs args)
        {
            RestartLoader(args.Contact);
        }

        /// <summary>
        /// With no contact the restart is always scheduled. Otherwise it is scheduled only when the
        /// contact is among the loaded participants. Removing the pending action first merges a
        /// burst, so five events within 100 ms lead to one restart, 100 ms after the last.
        /// </summary>
        private void RestartLoader(Contact contact=null)
        {
            if (_participantsLoader != null)
            {
                if (contact == null || _participantsLoader.HasContact(contact)){
                    _uiHandler.RemoveCallbacks(_restartLoaderAction);
                    _uiHandler.PostDelayed(_restartLoaderAction, 100);
                }
            }
        }

    }
}
