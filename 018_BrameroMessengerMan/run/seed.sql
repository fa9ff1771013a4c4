-- Sample profile for a run of the messenger (run-messenger.sh): a file-share profile of this
-- computer ($(CompName) is replaced with its name) that picks up files from /tmp/bramero/in and
-- drops queued attachments into /tmp/bramero/out, every 10 seconds.
INSERT INTO NL_MailsProfiles (ProfileID, IsActive, ProfileType, CheckPeriod, CheckInterval, SMTPEnabled, POP3Enabled, SMTPServer, POP3Server, FromEmail)
VALUES ('FILES', 1, 'File', 'S', 10, 1, 1, '/tmp/bramero/out', '/tmp/bramero/in', 'done')
GO
INSERT INTO NL_MailsProfilesComp (ProfileID, CompName) VALUES ('FILES', '$(CompName)')
GO
