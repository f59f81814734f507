-- Stand-in for the accounts' jabber servers: Debian's prosody on 127.0.0.1:5222 for tries and tests.
-- Start:    mkdir -p /tmp/prosody-data && prosody --config stubs/prosody/prosody.cfg.lua -F
-- Register: prosodyctl --config stubs/prosody/prosody.cfg.lua register alice localhost secret
run_as_root = true
pidfile = "/tmp/prosody-data/prosody.pid"
data_path = "/tmp/prosody-data"
certificates = "/tmp/prosody-data"
log = { { levels = { min = "info" }, to = "console" } }

interfaces = { "127.0.0.1" }
c2s_ports = { 5222 }
c2s_require_encryption = false
allow_unencrypted_plain_auth = true
allow_registration = true
authentication = "internal_plain"

modules_enabled = { "roster", "saslauth", "disco", "vcard", "register", "ping" }
modules_disabled = { "s2s" }

VirtualHost "localhost"

-- Chat rooms (XEP-0045)
Component "conference.localhost" "muc"

-- User directory (XEP-0055) over all users of localhost, from Debian's prosody-modules
Component "search.localhost" "vjud"
   vjud_mode = "all"
