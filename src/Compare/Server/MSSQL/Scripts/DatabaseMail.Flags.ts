##if new.use_default_credentials true
	@use_default_credentials = 1,
##else
	@use_default_credentials = 0,
##endif
##if new.enable_ssl true
	@enable_ssl = 1
##else
	@enable_ssl = 0
##endif
