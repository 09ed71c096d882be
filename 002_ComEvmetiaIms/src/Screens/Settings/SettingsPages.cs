/*
 * Defines four settings pages (UI, notifications, more and security), each a SettingsContentBase
 * that supplies a title and builds a PreferenceContentAdapter from a list of preference items.
 * Items carry a preference key, and clickable ones carry a ClickAction that opens a dialog or
 * another screen. Choice dialogs are shown as tagged EvmeTiaDialogFragment instances whose dialog
 * factory is reattached in OnCreate. Picking a value stores it through _settings, calls Refresh
 * and dismisses the fragment by its tag. The security page checks a typed password on the Db
 * handler's thread and posts the outcome back through the UI handler.
 */
using System;
using System.Collections.Generic;

using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Support.V4.App;
using System.Collections;
using Android.Support.V7.App;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Contacts.Fragments;
using Com.Evmetia.Ims.Screens.Widget.MaterialDialog;
using Com.Evmetia.Ims.Utilities.FileUtilities;
using Com.Evmetia.Ims.Utilities.LoggerUtils;

namespace Com.Evmetia.Ims.Screens.Settings
{
    // ui
    class SettingsUIFragment : SettingsContentBase
    {
        public static SettingsUIFragment Create()
        {
            return new SettingsUIFragment()
            {
                Arguments = new Bundle(),
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // A dialog fragment shown earlier under the font_size tag can be handed back by the
            // fragment manager after the page is recreated. It is given CreateFontSizeDialog again
            // here, so it has the same factory that the click action passes to Create.
            var fontSizeFragment = (EvmeTiaDialogFragment)FragmentManager.FindFragmentByTag("font_size");
            if (fontSizeFragment != null)
            {
                fontSizeFragment.CreateDialog = CreateFontSizeDialog;
            }
        }

        public override PreferenceContentAdapter GetAdapter()
        {
            return new PreferenceContentAdapter(Activity, PrepareItems());
        }

        private IList<BasePreferenceItem> PrepareItems()
        {
            var items = new List<BasePreferenceItem>(2);
            items.Add(new PreferenceItem()
            {
                Title = GetString(Resource.String.settings_font_size_title),
                Summary = GetString(Resource.String.settings_font_size_summary),
                Key = GetString(Resource.String.settings_chat_text_size_key),
                ClickAction = (key) =>
                {
                    // The font_size tag must match both the lookup in OnCreate and the lookup in
                    // the choice handler, which dismisses the fragment by that tag.
                    var fragment = EvmeTiaDialogFragment.Create(CreateFontSizeDialog);
                    fragment.Show(FragmentManager, "font_size");
                },
            });
            items.Add(new CheckboxPreferenceItem()
            {
                Title = GetString(Resource.String.settings_hide_password_title),
                Summary = GetString(Resource.String.settings_hide_password_summary),
                Key = GetString(Resource.String.settings_hide_password_key),
            });

            return items;
        }

        /// <summary>
        /// Preselects the row whose value equals the stored ChatTextSize. font_size_entries and
        /// font_size_values are parallel arrays, so row i shows entries[i] and stores values[i].
        /// For example, if the stored size equals the third value, selectedValue becomes 2. If no
        /// value matches, row 0 stays checked.
        /// </summary>
        private Android.App.Dialog CreateFontSizeDialog()
        {
            var builder = new Android.App.AlertDialog.Builder(Activity);

            var values = Resources.GetStringArray(Resource.Array.font_size_values);
            var selectedValue = 0;
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i].Equals(_settings.ChatTextSize))
                {
                    selectedValue = i;
                    break;
                }
            }

            builder.SetTitle(GetString(Resource.String.settings_font_size_dialog_title))
                .SetSingleChoiceItems(Resource.Array.font_size_entries, selectedValue, (sender, e) =>
                {
                    // Saves the chosen value under the same key that the PreferenceItem uses. It
                    // then calls Refresh and dismisses the fragment found by its tag, which also
                    // closes the dialog it hosts.
                    _settings.SetValue(GetString(Resource.String.settings_chat_text_size_key), values[e.Which], true);

                    Refresh();
                    var fragment = (DialogFragment)FragmentManager.FindFragmentByTag("font_size");
                    fragment.Dismiss();
                });
            return builder.Create();
        }

        protected override string GetFragmentTitle()
        {
            return GetString(Resource.String.settings_ui_category);
        }
    }

    // notifications
    class SettingsNotificationsFragment : SettingsContentBase
    {
        public static SettingsNotificationsFragment Create()
        {
            return new SettingsNotificationsFragment()
            {
                Arguments = new Bundle(),
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override PreferenceContentAdapter GetAdapter()
        {
            return new PreferenceContentAdapter(Activity, PrepareItems());
        }

        private IList<BasePreferenceItem> PrepareItems()
        {
            // The capacity is only an initial size; the list grows to hold all five items,
            // separators included.
            var items = new List<BasePreferenceItem>(3);
            items.Add(new CheckboxPreferenceItem()
            {
                Title = GetString(Resource.String.settings_message_tone_title),
                Summary = "",
                Key = GetString(Resource.String.settings_message_sound_key),
                DefaultValue = EvmeTiaApplication.App.AccountSettings.ShouldPlayNotificationSound,
            });

            items.Add(new SeparatorPreferenceItem());

            items.Add(new CheckboxPreferenceItem()
            {
                Title = GetString(Resource.String.settings_invite_sound_title),
                Summary = GetString(Resource.String.settings_invite_sound_summary),
                Key = GetString(Resource.String.settings_invite_sound_key),
            });

            items.Add(new SeparatorPreferenceItem());

            items.Add(new CheckboxPreferenceItem()
            {
                Title = GetString(Resource.String.settings_incoming_call_title),
                Summary = GetString(Resource.String.settings_incoming_call_summary),
                Key = GetString(Resource.String.settings_incoming_call_key),
            });

            return items;
        }

        protected override string GetFragmentTitle()
        {
            return GetString(Resource.String.settings_notifications_category);
        }
    }

    // more
    class SettingsMoreFragment : SettingsContentBase
    {
        public static SettingsMoreFragment Create()
        {
            return new SettingsMoreFragment()
            {
                Arguments = new Bundle()
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Same reattachment as on the UI page, keyed by the history_period tag that the click
            // action below shows the fragment under.
            var historyFragment = (EvmeTiaDialogFragment)FragmentManager.FindFragmentByTag("history_period");
            if (historyFragment != null)
            {
                historyFragment.CreateDialog = CreateHistoryDialog;
            }
        }

        public override PreferenceContentAdapter GetAdapter()
        {
            return new PreferenceContentAdapter(Activity, PrepareItems());
        }
        
        private IList<BasePreferenceItem> PrepareItems()
        {
            var items = new List<BasePreferenceItem>(4);
            items.Add(new CheckboxPreferenceItem()
            {
                Title = GetString(Resource.String.settings_delivery_reports_title),
                Summary = GetString(Resource.String.settings_delivery_reports_summary),
                Key = GetString(Resource.String.settings_delivery_reports_key),
            });

            items.Add(new SeparatorPreferenceItem());

            items.Add(new PreferenceItem()
            {
                Title = GetString(Resource.String.settings_history_period_title),
                Summary = GetString(Resource.String.settings_history_period_summary),
                Key = GetString(Resource.String.settings_history_period_key),
                ClickAction = (key) =>
                {
                    var fragment = EvmeTiaDialogFragment.Create(CreateHistoryDialog);
                    fragment.Show(FragmentManager, "history_period");
                },
            });

            items.Add(new SeparatorPreferenceItem());

            items.Add(new PreferenceItem()
            {
                Title = GetString(Resource.String.settings_delete_history_title),
                Summary = GetString(Resource.String.settings_delete_history_summary),
                Key = GetString(Resource.String.settings_delete_history_key),
                ClickAction = (key) =>
                {
                    // A confirmation dialog. Only the Yes button calls RemoveChatHistory, passing
                    // the current time, and both buttons dismiss the dialog before doing anything
                    // else.
                    var alert = new MaterialCompatBuilder(Activity)
                        .SetTitle(GetString(Resource.String.settings_delete_history_dialog_title))
                        .SetMessage(Resource.String.settings_delete_history_content)
                        .SetPositiveButton(GetString(Resource.String.yes), (dialog, which)=>
                        {
                            dialog.Dismiss();

                            EvmeTiaApplication.App.Core.Message.RemoveChatHistory(DateTime.Now);
                        })
                        .SetNegativeButton(GetString(Resource.String.no), (dialog, which)=>
                        {
                            dialog.Dismiss();
                        })
                        .Create();
                    alert.Show();
                },
            });

            return items;
        }

        /// <summary>
        /// Mirrors CreateFontSizeDialog with the history_period arrays. It preselects the row whose
        /// value equals HistoryPeriod, or row 0 when none does, and on a pick it saves, refreshes
        /// and dismisses the fragment by its tag.
        /// </summary>
        private Android.App.Dialog CreateHistoryDialog()
        {
            var builder = new MaterialCompatBuilder(Activity);

            var values = Resources.GetStringArray(Resource.Array.history_period_values);
            var selectedValue = 0;
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i].Equals(_settings.HistoryPeriod))
                {
                    selectedValue = i;
                    break;
                }
            }

            builder.SetTitle(GetString(Resource.String.settings_history_period_dialog_title))
                .SetSingleChoiceItems(Resource.Array.history_period_entries, selectedValue, (sender, e) =>
                {
                    _settings.SetValue(GetString(Resource.String.settings_history_period_key), values[e], true);

                    Refresh();
                    var fragment = (DialogFragment)FragmentManager.FindFragmentByTag("history_period");
                    fragment.Dismiss();
                });
            return builder.Create();
        }

        protected override string GetFragmentTitle()
        {
            return GetString(Resource.String.settings_more_category);
        }
    }

    // security
    class SettingsSecurityFragment : SettingsContentBase
    {
        /// <summary>
        /// Hold the most recently built password dialog and its text field; each call to
        /// ShowEnterPasswordDialog replaces both.
        /// </summary>
        Android.App.AlertDialog _enterPasswordDialog;
        EditText _alertDialogEditText;

        public static SettingsSecurityFragment Create()
        {
            return new SettingsSecurityFragment()
            {
                Arguments = new Bundle()
            };
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override PreferenceContentAdapter GetAdapter()
        {
            return new PreferenceContentAdapter(Activity, PrepareItems());
        }

        private IList<BasePreferenceItem> PrepareItems()
        {
            var items = new List<BasePreferenceItem>(7);
            items.Add(new PreferenceItem()
            {
                Title = GetString(Resource.String.settings_change_password_title),
                Summary = GetString(Resource.String.settings_change_password_summary),
                Key = GetString(Resource.String.settings_change_password_key),
                ClickAction = (key) =>
                {
                    ChangeDataActivity.OpenChangePassword(Activity);
                },
            });

            items.Add(new SeparatorPreferenceItem());

            items.Add(new HeaderPreferenceItem()
            {
                Title = GetString(Resource.String.settings_password_tips_title)
            });
            items.Add(new PreferenceItem()
            {
                Title = GetString(Resource.String.settings_request_password_hint_title),
                Summary = GetString(Resource.String.settings_request_password_hint_summary),
                Key = GetString(Resource.String.settings_request_password_hint_key),
                ClickAction = (key) =>
                {
                    // The dialog's Yes button hands the typed text to this callback. The check is
                    // then posted to the Db handler's background thread, where IsPasswordValid and
                    // GetProfile run. ShowToast and ShowWrongPasswordDialog post back to the UI
                    // handler, since the views they build must be created there.
                    ShowEnterPasswordDialog(password => 
                    {
                        HandlerPool.Instance.GetHandler(HandlerPool.Type.Db).Post(() => 
                        {
                            if(EvmeTiaApplication.App.Core.Account.IsPasswordValid(password,  FileUtils.GetContainerInfo(EvmeTiaApplication.App.AccountSettings.GetUserContainerInfo()))) 
                            {
                                String hint = EvmeTiaApplication.App.Core.Account.GetProfile().Hint;
                                // A null or empty hint shows the no-hint message under an empty
                                // title instead of the hint itself.
                                if(String.IsNullOrEmpty(hint))
                                {
                                    ShowToast("", GetString(Resource.String.msg_no_hint_1));
                                } 
                                else 
                                {
                                    ShowToast(GetString(Resource.String.msg_your_hint), hint);
                                }
                            } 
                            else
                            {
                                ShowWrongPasswordDialog();
                            }
                        });
                    });
                },
            });

            items.Add(new SeparatorPreferenceItem());

            items.Add(new PreferenceItem()
            {
                Title = GetString(Resource.String.settings_change_password_hint_title),
                Summary = GetString(Resource.String.settings_change_password_hint_summary),
                Key = GetString(Resource.String.settings_password_hint_key),
                ClickAction = (key) =>
                {
                    ChangeDataActivity.OpenChangePasswordHint(Activity);
                },
            });

            items.Add(new SeparatorPreferenceItem());

            items.Add(new HeaderPreferenceItem()
            {
                Title = GetString(Resource.String.settings_pin_tips_title)
            });
            items.Add(new PreferenceItem()
            {
                Title = GetString(Resource.String.settings_request_pin_title),
                Summary = GetString(Resource.String.settings_request_pin_summary),
                Key = GetString(Resource.String.settings_request_pin_key),
                ClickAction = (key) =>
                {
                    // Same password flow as the hint item; only the result shown on success
                    // differs.
                    ShowEnterPasswordDialog(password => 
                    {
                        HandlerPool.Instance.GetHandler(HandlerPool.Type.Db).Post(() => 
                        {
                            if(EvmeTiaApplication.App.Core.Account.IsPasswordValid(password,  FileUtils.GetContainerInfo(EvmeTiaApplication.App.AccountSettings.GetUserContainerInfo()))) 
                            {
                                // The PIN is shown only after the entered password passes the
                                // check against the account container of the signed-in login.
                                ShowToast(GetString(Resource.String.msg_your_pin), EvmeTiaApplication.App.Core.Account.GetProfile().Pin+"");
                            } 
                            else
                            {
                                ShowWrongPasswordDialog();
                            }
                        });
                    });
                },
            });

            items.Add(new SeparatorPreferenceItem());

            items.Add(new PreferenceItem()
            {
                Title = GetString(Resource.String.settings_change_pin_title),
                Summary = GetString(Resource.String.settings_change_pin_summary),
                Key = GetString(Resource.String.settings_change_pin_key),
                ClickAction = (key) =>
                {
                    ChangeDataActivity.OpenChangePin(Activity);
                },
            });
            
            return items;
        }

        /// <summary>
        /// Builds a new dialog around the dialog_alert layout on every call, so the root of that
        /// layout must be an EditText for the cast to succeed. The text field is cleared before the
        /// dialog shows. The Yes button passes the field's text to action, and the null-conditional
        /// call skips a null action.
        /// </summary>
        private void ShowEnterPasswordDialog(Action<String> action)
        {
            Utilities.ImageUtils.GetPixelsFromDips(10f);

            var builder = new MaterialCompatBuilder(Activity);

            builder.SetTitle(GetString(Resource.String.enter_your_password));
            _alertDialogEditText = (EditText)LayoutInflater.From(Activity).Inflate(Resource.Layout.dialog_alert, null);
            builder.SetView(_alertDialogEditText);
            builder.SetPositiveButton(Resource.String.yes, (arg1, arg2) => 
            {
                action?.Invoke(_alertDialogEditText.Text);
            });
            _enterPasswordDialog = builder.Create();

            if (!_enterPasswordDialog.IsShowing)
            {
                _alertDialogEditText.Text = "";
                _enterPasswordDialog.Show();
            }
        }

        protected void ShowToast(String title, String message)
        {
            // Posted to the UI handler because callers run on the Db thread. Activity becomes null
            // once the fragment is detached, which can happen before the post runs, and the toast
            // is then dropped.
            HandlerPool.Instance.GetHandler(HandlerPool.Type.UI).Post(()=>
            {
                if (Activity == null)
                {
                    return;
                }
                
                // Inflated without a parent. The title and message fill the custom layout's two
                // TextViews, and the toast is placed at the top centre, offset 20 pixels down,
                // before it is passed with 5000L to NotificationToast.Show.
                View view = LayoutInflater.From (Activity).Inflate (Resource.Layout.layout_show_toast, null);
                (view.FindViewById(Resource.Id.custom_toast_title) as TextView).Text = title;
                (view.FindViewById(Resource.Id.custom_toast_text) as TextView).Text = message;
                var toast = new Android.Widget.Toast(Activity);
                toast.SetGravity(GravityFlags.Top | GravityFlags.CenterHorizontal, 0, 20);
                toast.View = view;
                Widget.NotificationToast.Show(toast, 5000L);
            });
            
        }

        private void ShowWrongPasswordDialog()
        {
            HandlerPool.Instance.GetHandler(HandlerPool.Type.UI).Post(()=>
            {
                if (Activity == null)
                {
                    return;
                }

                // Declared as null first so the button lambda can capture the variable. The lambda
                // runs only on a click, after Create has already assigned the dialog.
                Android.App.AlertDialog dialog = null;
                var builder = new MaterialCompatBuilder(Activity);
                builder.SetMessage(GetString(Resource.String.wrong_password_msg));
                builder.SetPositiveButton(Resource.String.yes, (arg1, arg2) => 
                {
                    dialog.Dismiss();
                });
                dialog = builder.Create();
                dialog.Show();
            });
        }

        protected override string GetFragmentTitle()
        {
            return GetString(Resource.String.settings_security_category);
        }
    }
}
